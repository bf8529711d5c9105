using UnityEngine;

/// <summary>
/// The solitaire deck's script.
/// </summary>
public class gestionemazzocarte : MonoBehaviour {
}
