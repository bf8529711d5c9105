// The start: a console program that does the engine's part for one scene per run. It builds the scene's
// objects as Unity's scene would, runs the frames and turns typed lines into clicks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One scene: its objects, wired into the scripts' public fields, and the frames that run them.
/// </summary>
public class scena {

	public const float passo = 0.05f;
	public List<GameObject> oggetti = new List<GameObject> ();
	public GameObject[] carte = new GameObject[40];
	public gestionemazzocartebriscola mazzo;
	public gestorepartita partita;

	scena () {
		SceneManager.LoadScene ("");
		crea ("ads", 0, 0).AddComponent<gestoreads> ().zoneId = "video";
	}

	GameObject crea (string nome, float x, float y, GameObject genitore = null) {
		GameObject o = new GameObject (nome);
		o.transform.position = new Vector3 (x, y, 0);
		o.transform.parent = genitore?.transform;
		oggetti.Add (o);
		return o;
	}

	// A place of the briscola table, wired into the deck's field of the same name.
	void posto (string nome, float x, float y) {
		typeof (gestionemazzocartebriscola).GetField (nome).SetValue (mazzo, crea (nome, x, y));
	}

	/// <summary>
	/// The briscola table: the deck of forty cards "1" to "40" and, for seats 1 to 4 at the bottom,
	/// right, top and left, the pile, the three hand places and the place on the table. After Start it
	/// sets the seats in play, as the game's menu would, and deals as the menu's button would.
	/// </summary>
	public static scena briscola (int posti, int seed) {
		scena s = new scena ();
		GameObject deck = s.crea ("mazzo", 0, 0);
		s.mazzo = deck.AddComponent<gestionemazzocartebriscola> ();
		s.mazzo.gestpart = s.crea ("gestorepartitabriscola", 0, 0);
		s.mazzo.gestpart.AddComponent<gestorepartitabriscola> ();
		for (int i = 1; i <= 40; i++) {
			GameObject c = s.carte [i - 1] = s.crea (i.ToString (), 0, 0, deck);
			c.AddComponent<carta> ();
			c.AddComponent<Renderer> ().enabled = false;
			c.AddComponent<movetotargetbriscola> ();
		}
		float[] sx = { 0, 8, 0, -8 }, sy = { -8, 0, 8, 0 };
		for (int n = 1; n <= 4; n++) {
			float x = sx [n - 1], y = sy [n - 1];
			s.posto ("p" + n, x * 1.5f + 3, y * 1.5f + 3);
			s.posto ("targetp" + n, x / 2, y / 2);
			for (int k = -1; k <= 1; k++)
				s.posto ("p" + n + "_c" + (k + 2), x + k * y / 4, y + k * x / 4);
		}
		s.posto ("briscolapos", -3, 3);
		s.avvia ();
		s.mazzo.numplayer = posti;
		for (int n = 0; n < 4; n++)
			s.mazzo.playertype [n] = posti == 4 || n % 2 == 0 ? 1 : 0;
		UnityEngine.Random.InitState (seed);
		s.mazzo.posizionacarte ();
		return s;
	}

	/// <summary>
	/// The solitaire: forty cards with valori in the given order on the anchors "Cube1" to "Cube40",
	/// each card named after its place; the cards at places 10, 20, 30 and 40 lead the four groups.
	/// </summary>
	public static scena solitario (int[] valori) {
		scena s = new scena ();
		s.partita = s.crea ("partita", 0, 0).AddComponent<gestorepartita> ();
		s.partita.gestmazz = s.crea ("mazzo", 0, 0).AddComponent<gestionemazzocarte> ();
		s.partita.GruppoRe = new GameObject[4];
		s.partita.grupposemi = new int[] { -1, -1, -1, -1 };
		for (int i = 1; i <= 40; i++) {
			float x = (i - 1) % 10 * 2, y = (i - 1) / 10 * -3;
			s.crea ("Cube" + i, x, y);
			GameObject c = s.carte [i - 1] = s.crea (i.ToString (), x, y);
			c.AddComponent<cartasolitario> ().valore = valori [i - 1];
			c.GetComponent<cartasolitario> ().gestpart = s.partita;
			c.AddComponent<movetotarget> ();
			// The cards that lead groups 2 to 4 stay hidden until their group's turn.
			c.AddComponent<Renderer> ().enabled = i < 20 || i % 10 != 0;
			if (i % 10 == 0)
				s.partita.GruppoRe [i / 10 - 1] = c;
		}
		s.partita.lost = s.crea ("lost", 0, 0);
		s.partita.lost.SetActive (false);
		s.partita.fireeffect = s.crea ("fireeffect", 0, 0);
		s.partita.fireeffect.SetActive (false);
		s.partita.ctrl = s.crea ("ctrl", 0, 0);
		s.partita.ctrl.AddComponent<controllo> ();
		s.partita.MethodName = "inviapunteggio";
		s.avvia ();
		return s;
	}

	// The values 1 to 40 in an order shuffled from the seed.
	public static int[] mescola (int seed) {
		int[] valori = Enumerable.Range (1, 40).ToArray ();
		UnityEngine.Random.InitState (seed);
		for (int i = 39; i > 0; i--) {
			int j = UnityEngine.Random.Range (0, i + 1);
			(valori [i], valori [j]) = (valori [j], valori [i]);
		}
		return valori;
	}

	void manda (string metodo) {
		foreach (GameObject o in oggetti.ToArray ())
			if (o.activeSelf)
				o.SendMessage (metodo, SendMessageOptions.DontRequireReceiver);
	}

	void avvia () {
		manda ("OnEnable");
		manda ("Start");
	}

	public void fotogramma () {
		Time.deltaTime = passo;
		manda ("Update");
	}

	public void aspetta (float secondi) {
		for (int f = (int) Math.Round (secondi / passo); f > 0; f--)
			fotogramma ();
	}

	// Runs frames until the cards have arrived and any settling pause is over, for a minute at most.
	public void assesta () {
		for (int calmi = 0, f = 0; calmi < 6 && f < 60 / passo; f++) {
			fotogramma ();
			bool occupato = oggetti.Exists (o => o.GetComponent<movetotarget> ()?.movenabled == true) || mazzo?.timerActive == true;
			calmi = occupato ? 0 : calmi + 1;
		}
	}

	public void clic (string nome) {
		GameObject o = GameObject.Find (nome);
		if (o == null)
			Console.WriteLine ("no card named " + nome);
		else
			o.SendMessage ("OnMouseDown", SendMessageOptions.DontRequireReceiver);
	}

	public GameObject[] mano (int posto) {
		return new[] { mazzo.cartep1, mazzo.cartep2, mazzo.cartep3, mazzo.cartep4 } [posto - 1];
	}

	// How many cards lie on seat n's pile.
	public int presa (int posto) {
		Vector3 pila = GameObject.Find ("p" + posto).transform.position;
		return carte.Count (c => c.transform.position == pila);
	}

	static string descrivi (GameObject o) {
		carta c = o.GetComponent<carta> ();
		return o.name + " (valore " + c.valore + ", seme " + c.seme + ")";
	}

	public void stampa () {
		if (mazzo != null) {
			for (int n = 1; n <= 4; n++)
				if (mazzo.playertype [n - 1] == 1)
					Console.WriteLine ("seat " + n + ": " + string.Join ("  ", mano (n).Where (c => c != null).Select (descrivi)));
			Console.WriteLine ("trump: " + descrivi (mazzo.briscola));
			for (int i = 0; i < 4; i++)
				if (mazzo.bucket [i] != null)
					Console.WriteLine ("table, seat " + ((mazzo.vincente - 1 + i) % 4 + 1) + ": " + descrivi (mazzo.bucket [i]));
			Console.WriteLine ("vincente: " + mazzo.vincente + "; piles: " + string.Join (" ", Enumerable.Range (1, 4).Select (presa)));
		} else {
			gestorepartita g = partita;
			if (g.trovato_re < 4)
				Console.WriteLine ("current: " + g.GruppoRe [g.trovato_re].name + " (value " + g.GruppoRe [g.trovato_re].GetComponent<cartasolitario> ().valore + ")");
			string esito = g.fireeffect.activeSelf ? "won" : g.lost.activeSelf ? "lost" : "playing";
			Console.WriteLine ("kings: " + g.trovato_re + "; uncovered: " + g.scoperte + "; " + esito);
		}
		Console.WriteLine ();
	}
}

/// <summary>
/// The score service behind the solitaire's ctrl: it counts the scores that the game submits.
/// </summary>
public class controllo : MonoBehaviour {

	public int inviati = 0;

	void inviapunteggio () {
		inviati++;
	}
}

class programma {

	static int Main (string[] args) {
		if (args.Length == 0 || (args [0] != "briscola" && args [0] != "solitario")) {
			Console.WriteLine ("usage: briscola 2|4 [seed], or solitario [seed]");
			return 1;
		}
		bool briscola = args [0] == "briscola";
		int n = briscola ? 2 : 1;
		int seed = args.Length > n ? int.Parse (args [n]) : Environment.TickCount;
		scena s = briscola ? scena.briscola (int.Parse (args [1]), seed) : scena.solitario (scena.mescola (seed));
		s.assesta ();
		s.stampa ();
		for (string riga; (riga = Console.ReadLine ()) != null;) {
			riga = riga.Trim ();
			if (riga.StartsWith ("wait "))
				s.aspetta (float.Parse (riga.Substring (5), CultureInfo.InvariantCulture));
			else
				s.clic (riga);
			s.assesta ();
			s.stampa ();
		}
		return 0;
	}
}
