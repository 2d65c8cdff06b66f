using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NUIbuttonUp : MonoBehaviour,IPointerExitHandler {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnPointerExit(PointerEventData eventData){
		// Fires the Disabled trigger whenever the pointer leaves; the object needs an Animator.
		GetComponent<Animator>().SetTrigger("Disabled");
	}
}
