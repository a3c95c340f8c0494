/*
 * Shuffles an array in place, Fisher–Yates style, using Unity's Random.Range.
 */
using UnityEngine;

public class ArrayUtils {
	
	public static void Shuffle<T>(T[] array) {
		for(int i=array.Length-1;i>0;i--) {
			int j = Random.Range(0, i+1);
			T temp = array[i];
			array[i] = array[j];
			array[j] = temp;
		}
	}
	
}
