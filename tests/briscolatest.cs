/*
 * Tests of the briscola table, driven through the example's scene the way the console runs it.
 * Each test builds a table from a fixed seed, which seeds the engine's Random before the deal, so
 * hands are the same on every run. It then settles the frames, clicks cards by name and checks
 * hands, buckets, piles and the seat that won. Two helpers reach the end of a trick in different
 * ways: giocamano clicks real hands, and vince writes a finished trick straight into the deck.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts and the stand-in engine keep static state, so the tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class briscolatest {

	/// <summary>
	/// Settling runs until the dealt cards have reached their places, so assertions never see cards
	/// still moving.
	/// </summary>
	static scena dai (int posti, int seed) {
		scena s = scena.briscola (posti, seed);
		s.assesta ();
		return s;
	}

	static Vector3 posizione (string nome) {
		return GameObject.Find (nome).transform.position;
	}

	// Each seat in play, from the one that leads, plays the first card of its hand.
	static GameObject[] giocamano (scena s) {
		List<GameObject> giocate = new List<GameObject> ();
		for (int i = 0; i < 4; i++) {
			// The order of play starts at the seat that leads: with vincente 3 it visits seats 3,
			// 4, 1, 2.
			int posto = (s.mazzo.vincente - 1 + i) % 4 + 1;
			if (s.mazzo.playertype [posto - 1] == 1) {
				// Played slots are left null, so the first non-null card is the next one to play.
				giocate.Add (s.mano (posto).First (c => c != null));
				s.clic (giocate.Last ().name);
			}
		}
		return giocate.ToArray ();
	}

	static GameObject trova (scena s, int valore, int seme) {
		return s.carte.First (c => c.GetComponent<carta> ().valore == valore && c.GetComponent<carta> ().seme == seme);
	}

	/// <summary>
	/// Stages a full trick without clicks: the cards go in order from the leading seat, and
	/// lanciate is set to 4, as four plays through carta.gioca would leave it.
	/// </summary>
	static int vince (scena s, int vincente, params GameObject[] carte) {
		s.mazzo.vincente = vincente;
		s.mazzo.bucket = carte;
		s.mazzo.lanciate = 4;
		s.assesta ();
		return s.mazzo.vincente;
	}

	/// <summary>
	/// The expected uscite count three cards per seat in play plus the trump: 4 × 3 + 1 = 13, and 2
	/// × 3 + 1 = 7.
	/// </summary>
	[Theory]
	[InlineData (4, 13)]
	[InlineData (2, 7)]
	public void deal_sends_three_cards_to_each_seat_in_play_then_the_trump (int posti, int uscite) {
		scena s = dai (posti, 1);
		for (int n = 1; n <= 4; n++) {
			if (s.mazzo.playertype [n - 1] == 0) {
				Assert.All (s.mano (n), Assert.Null);
				continue;
			}
			Assert.Equal (3, s.mano (n).Distinct ().Count ());
			for (int k = 0; k < 3; k++) {
				Assert.Equal (posizione ("p" + n + "_c" + (k + 1)), s.mano (n) [k].transform.position);
				Assert.True (s.mano (n) [k].GetComponent<Renderer> ().enabled);
			}
		}
		Assert.Equal (posizione ("briscolapos"), s.mazzo.briscola.transform.position);
		Assert.Equal (uscite, s.mazzo.uscite);
		Assert.Equal (40, s.mazzo.inizializzate);
	}

	[Fact]
	public void click_plays_a_card_of_a_hand_and_ignores_others () {
		scena s = dai (4, 2);
		// With seat 3 leading, a card of seat 2 lands in bucket slot (2 - 3 + 4) % 4 = 3, the last
		// one.
		s.mazzo.vincente = 3;
		GameObject c = s.mazzo.cartep2 [1];
		s.clic (c.name);
		s.assesta ();
		Assert.Null (s.mazzo.cartep2 [1]);
		Assert.Equal (2, s.mazzo.possedutep2);
		Assert.Equal (new[] { null, null, null, c }, s.mazzo.bucket);
		Assert.Equal (1, s.mazzo.lanciate);
		Assert.Equal (posizione ("targetp2"), c.transform.position);

		// The trump on the table, a card still in the deck and the card already played.
		s.clic (s.mazzo.briscola.name);
		s.clic ("40");
		s.clic (c.name);
		s.assesta ();
		Assert.Equal (new[] { null, null, null, c }, s.mazzo.bucket);
		Assert.Equal (1, s.mazzo.lanciate);
		Assert.Equal (posizione ("briscolapos"), s.mazzo.briscola.transform.position);
	}

	[Fact]
	public void trick_settles_after_the_pause_to_the_winners_pile_and_refills_from_the_winner () {
		scena s = dai (4, 4);
		GameObject[] giocate = giocamano (s);
		// 2.8 s is 56 frames of 0.05 s, which is still inside the pause, so the trick remains on
		// the table.
		s.aspetta (2.8f);
		Assert.Equal (giocate, s.mazzo.bucket);
		s.assesta ();
		int v = s.mazzo.vincente;
		Assert.All (s.mazzo.bucket, Assert.Null);
		Assert.All (giocate, c => Assert.Equal (posizione ("p" + v), c.transform.position));
		// The refill starts at the winner, who gets card "14", and goes on to seat v % 4 + 1,
		// which gets "15".
		Assert.Equal ("14", s.mano (v) [0].name);
		Assert.Equal ("15", s.mano (v % 4 + 1) [0].name);
	}

	[Fact]
	public void trick_goes_to_the_highest_trump_else_to_the_highest_of_the_led_suit () {
		scena s = dai (4, 3);
		int b = s.mazzo.briscola.GetComponent<carta> ().seme, o = (b + 1) % 4, x = (b + 2) % 4;
		// Seat 2 leads, so the seats play in the order 2, 3, 4, 1. The three of trumps, with peso
		// 9, beats the two of trumps, with peso 1, so seat 4 takes all four cards.
		Assert.Equal (4, vince (s, 2, trova (s, 1, o), trova (s, 2, b), trova (s, 3, b), trova (s, 5, x)));
		Assert.Equal (4, s.presa (4));
		// No trump is played here, so the led suit o decides: its 10 has peso 8, the highest, and
		// was played by seat 2.
		Assert.Equal (2, vince (s, 1, trova (s, 4, o), trova (s, 10, o), trova (s, 1, x), trova (s, 2, o)));
	}

	[Theory]
	[InlineData (2)]
	[InlineData (4)]
	public void whole_game_deals_the_trump_last_and_ends_with_all_cards_in_the_piles (int posti) {
		scena s = dai (posti, 5);
		// A game lasts 10 tricks at four seats and 20 at two, and the loop stops when the leading
		// seat's hand is empty.
		for (int mani = 0; mani < 20 && s.mano (s.mazzo.vincente).Any (c => c != null); mani++) {
			giocamano (s);
			s.assesta ();
		}
		Assert.Equal (41, s.mazzo.uscite);
		Assert.Equal (40, Enumerable.Range (1, 4).Sum (s.presa));
	}

	[Fact]
	public void checkcartep_gives_the_slot_or_minus_one () {
		scena s = dai (4, 6);
		gestionemazzocartebriscola m = s.mazzo;
		Func<GameObject, int>[] cerca = { m.checkcartep1, m.checkcartep2, m.checkcartep3, m.checkcartep4 };
		for (int n = 1; n <= 4; n++) {
			for (int k = 0; k < 3; k++)
				Assert.Equal (k, cerca [n - 1] (s.mano (n) [k]));
			// The first card of the next seat's hand is not in this seat's hand, so the lookup
			// gives -1.
			Assert.Equal (-1, cerca [n - 1] (s.mano (n % 4 + 1) [0]));
		}
	}

	[Fact]
	public void sceglivincente_starts_the_pause_only_on_turn_four () {
		scena s = dai (4, 7);
		s.mazzo.turno = 3;
		s.mazzo.sceglivincente ();
		Assert.False (s.mazzo.timerActive);
		s.mazzo.turno = 4;
		s.mazzo.sceglivincente ();
		Assert.True (s.mazzo.timerActive);
	}
}
