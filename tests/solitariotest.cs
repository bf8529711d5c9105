/*
 * Tests of the solitaire, built from fixed value orders instead of a shuffle. gioca plays a whole
 * game: each time, it clicks the card whose name, its place, equals the value of the current
 * group's leading card. It stops when four kings are found or after 40 clicks. Other tests check
 * the swap made by a pick, the reset of both game managers, and when ads appear, read from the
 * console log.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class solitariotest {

	// Each group's chain uncovers the nine cards of its own ten and ends on its king: 36 uncovered.
	static int[] tutte = Enumerable.Range (1, 40).Select (p => p % 10 == 0 ? p - 9 : p + 1).ToArray ();
	// The first chain uncovers the king of value 10 at once, and the other kings lead their groups.
	static int[] presto = Enumerable.Range (1, 40).Select (p => p == 1 ? 10 : p == 10 ? 1 : p).ToArray ();

	static scena gioca (int[] valori) {
		scena s = scena.solitario (valori);
		s.assesta ();
		for (int i = 0; i < 40 && s.partita.trovato_re < 4; i++) {
			// Names follow places, so with tutte the leader of value 1 leads to the card named
			// "1", which holds 2.
			s.clic (s.partita.GruppoRe [s.partita.trovato_re].GetComponent<cartasolitario> ().valore.ToString ());
			s.assesta ();
		}
		return s;
	}

	[Fact]
	public void second_pick_swaps_the_cards_and_a_king_moves_to_the_next_group () {
		scena s = scena.solitario (tutte);
		s.assesta ();
		gestorepartita g = s.partita;
		// With tutte, place 10 holds value 1 and place 1 holds value 2; the click makes them trade
		// places and names.
		GameObject prima = g.GruppoRe [0], seconda = GameObject.Find ("1");
		s.clic ("1");
		s.assesta ();
		Assert.Equal (GameObject.Find ("Cube1").transform.position, prima.transform.position);
		Assert.Equal (GameObject.Find ("Cube10").transform.position, seconda.transform.position);
		Assert.Equal (("1", "10"), (prima.name, seconda.name));
		Assert.Equal (1, g.scoperte);
		Assert.Same (seconda, g.GruppoRe [0]);
		// After a swap the game waits again for a second pick.
		Assert.Equal (1, g.cartescelte);

		// Group 2's leader stays hidden until group 1's king is found.
		Assert.False (g.GruppoRe [1].GetComponent<Renderer> ().enabled);
		// Eight more picks walk the chain 2 to 9 and put value 10, a king, in the lead.
		for (int p = 2; p <= 9; p++) {
			s.clic (p.ToString ());
			s.assesta ();
		}
		Assert.Equal (1, g.trovato_re);
		Assert.True (g.GruppoRe [1].GetComponent<Renderer> ().enabled);
	}

	[Fact]
	public void four_kings_win_with_35_uncovered_else_show_lost () {
		scena s = gioca (tutte);
		Assert.Equal (36, s.partita.scoperte);
		Assert.True (s.partita.fireeffect.activeSelf);
		Assert.False (s.partita.lost.activeSelf);
		// The win submits the score once, counted by inviapunteggio on ctrl.
		Assert.Equal (1, s.partita.ctrl.GetComponent<controllo> ().inviati);

		// No pick is awaited once the game is over.
		GameObject seconda = s.partita.secondacarta;
		s.clic ("5");
		Assert.Equal (0, s.partita.cartescelte);
		Assert.Same (seconda, s.partita.secondacarta);

		// With presto, the first pick brings up the king of value 10 at once, so few cards are
		// uncovered and the game is lost.
		s = gioca (presto);
		Assert.True (s.partita.lost.activeSelf);
		Assert.False (s.partita.fireeffect.activeSelf);
	}

	[Fact]
	public void resetpartita_sets_the_game_back_and_checkseme_gives_the_last_match () {
		scena s = gioca (presto);
		gestorepartita g = s.partita;
		g.grupposemi = new[] { 2, 0, 2, -1 };
		// The values {2, 0, 2, -1} match 2 at indexes 0 and 2, and the later one wins.
		Assert.Equal (2, g.checkseme (2));
		Assert.Equal (-1, g.checkseme (1));
		g.resetpartita ();
		Assert.Equal ((1, 0, 0, false), (g.gamestatus, g.trovato_re, g.scoperte, g.lost.activeSelf));
		Assert.All (g.grupposemi, v => Assert.Equal (-1, v));

		gestorepartitabriscola b = scena.briscola (2, 1).mazzo.gestpart.GetComponent<gestorepartitabriscola> ();
		b.gamestatus = b.tempvalore = b.tempseme = 3;
		b.resetpartita ();
		Assert.Equal ((0, 0, 0), (b.gamestatus, b.tempvalore, b.tempseme));
	}

	[Fact]
	public void ads_come_after_120_seconds_then_every_240 () {
		// Debug.Log writes to the console, so capturing Console.Out lets the test count the ads
		// shown.
		TextWriter console = System.Console.Out;
		StringWriter log = new StringWriter ();
		System.Console.SetOut (log);
		try {
			scena s = scena.solitario (presto);
			// The waits add up to 119, 121, 358 and 360 s, giving counts 0, 1, 1, 2: a first ad
			// near 120 s and the next about 240 s later.
			int[] mostrati = new[] { 119f, 2f, 237f, 2f }.Select (t => {
				s.aspetta (t);
				return log.ToString ().Split ("The ad was successfully shown.").Length - 1;
			}).ToArray ();
			Assert.Equal (new[] { 0, 1, 1, 2 }, mostrati);
		} finally {
			// Restoring the console keeps later output out of this log.
			System.Console.SetOut (console);
		}
	}
}
