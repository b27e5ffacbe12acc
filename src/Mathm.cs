/*
 * Arithmetic helpers.
 */
using UnityEngine;

public static class Mathm
{
	/// <summary>n different values from min to max, both included, in random order, like cards drawn from a deck.</summary>
	public static int[] GetRandomCard (int min, int max, int n)
	{
		int[] deck = new int [max - min + 1];
		for (int i = 0; i < deck.Length; i++) deck [i] = min + i;
		for (int i = 0; i < n; i++) {
			int j = Random.Range (i, deck.Length);
			int card = deck [j];
			deck [j] = deck [i];
			deck [i] = card;
		}
		System.Array.Resize (ref deck, n);
		return deck;
	}
}
