using UnityEngine;

/// <summary>
/// A solitaire card: valore 1 to 40, with the kings at 10, 20, 30 and 40. A click picks it as the
/// second card when its game waits for one.
/// </summary>
public class cartasolitario : MonoBehaviour {

	public int valore;
	public int seme;
	public int scoperta = 0;
	public gestorepartita gestpart;

	void Start () {
		seme = (valore - 1) / 10;
	}

	public int getvalore () {
		return valore;
	}

	public int getseme () {
		return seme;
	}

	public void attivacarta () {
		GetComponent<Renderer> ().enabled = true;
	}

	void OnMouseDown () {
		if (gestpart.cartescelte == 1) {
			gestpart.secondacarta = gameObject;
			gestpart.cartescelte = 2;
		}
	}
}
