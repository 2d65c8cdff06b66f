/*
 * Declares cike, a callback type taking an int id.
 */
using UnityEngine;

public class NDelegate: MonoBehaviour {
	public delegate void cike(int id);
}
