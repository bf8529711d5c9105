using UnityEngine;

/// <summary>
/// A briscola card. Its starting name "1" to "40" gives its suit (seme, by tens) and its value within
/// the suit; peso is its strength in a trick, the higher winning.
/// </summary>
public class carta : MonoBehaviour {

	public int seme;
	public int valore;
	public int peso;
	public int scoperta = 0;
	public int attiva = 0;

	void Start () {
		int numero = int.Parse (gameObject.name);
		seme = (numero - 1) / 10;
		valore = (numero - 1) % 10 + 1;
		// Ace, three, king, horse and jack, then seven down to four, and the two the weakest.
		peso = new int[] { 10, 1, 9, 2, 3, 4, 5, 6, 7, 8 } [valore - 1];
		transform.parent.GetComponent<gestionemazzocartebriscola> ().AddInit ();
	}

	public void giracarta () {
		transform.Rotate (0, 180, 0);
		scoperta = 1 - scoperta;
	}

	/// <summary>
	/// Plays the card when it is in a seat's hand: it leaves the hand, goes to the seat's place on the
	/// table and into the bucket at the seat's offset from the seat that led. Else nothing happens.
	/// </summary>
	void OnMouseDown () {
		gestionemazzocartebriscola mazzo = transform.parent.GetComponent<gestionemazzocartebriscola> ();
		int slot;
		if ((slot = mazzo.checkcartep1 (gameObject)) != -1)
			gioca (mazzo, 1, mazzo.cartep1, slot, ref mazzo.possedutep1, mazzo.targetp1);
		else if ((slot = mazzo.checkcartep2 (gameObject)) != -1)
			gioca (mazzo, 2, mazzo.cartep2, slot, ref mazzo.possedutep2, mazzo.targetp2);
		else if ((slot = mazzo.checkcartep3 (gameObject)) != -1)
			gioca (mazzo, 3, mazzo.cartep3, slot, ref mazzo.possedutep3, mazzo.targetp3);
		else if ((slot = mazzo.checkcartep4 (gameObject)) != -1)
			gioca (mazzo, 4, mazzo.cartep4, slot, ref mazzo.possedutep4, mazzo.targetp4);
	}

	void gioca (gestionemazzocartebriscola mazzo, int posto, GameObject[] mano, int slot, ref int possedute, GameObject target) {
		mano [slot] = null;
		possedute--;
		GetComponent<movetotargetbriscola> ().target = target.transform;
		GetComponent<movetotargetbriscola> ().movenabled = true;
		mazzo.bucket [(posto - mazzo.vincente + 4) % 4] = gameObject;
		mazzo.lanciate++;
	}
}
