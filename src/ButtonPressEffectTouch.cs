/*
 * Shrinks this object to scaleDown while a raycast on layer 17 hits a collider named like this
 * object, and restores scaleUp otherwise. The static GeneralScript.isPc flag picks the path. On PC
 * the mouse is re-checked every frame. On touch, scale changes only when a touch begins, ends or
 * is canceled, so the pressed look holds in between.
 */
using UnityEngine;

public class ButtonPressEffectTouch : MonoBehaviour {
	
	public Texture2D cursorImage;
	bool showCursor;
	private int cursorWidth = 25;
	private int cursorHeight = 25;
	public float scaleUp;
	public float scaleDown;

    string defaultResource = "Hand";

    // Reference lainnya
    GeneralScript generalScript;

    // Use this for initialization
    void Start() {
        generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
	}
	
	// Update is called once per frame
	void Update () {
        // Input mouse
        if (GeneralScript.isPc) {
			RaycastHit hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			// 1 << 17 masks to layer 17 only; matching is by name, so any object sharing this name
			// also counts as pressed.
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << 17)){
				if(hit.collider.name == this.gameObject.name){
	              	transform.localScale = new Vector3(scaleDown, scaleDown, scaleDown);
				} else {
					transform.localScale = new Vector3(scaleUp, scaleUp, scaleUp);
				}
			} else {
				transform.localScale = new Vector3(scaleUp, scaleUp, scaleUp);
			}
		
		} else { // Sentuhan jari
            if (Input.touchCount > 0) {
                // Touches run in order and each may overwrite the scale, so the last touch
                // processed in a frame decides it.
                foreach (Touch touch in Input.touches) {
                    if (touch.phase == TouchPhase.Began) {
						RaycastHit hit = new RaycastHit();
						Ray ray = Camera.main.ScreenPointToRay (touch.position);
						if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << 17)){
							if(hit.collider.name == this.gameObject.name){
				              	transform.localScale = new Vector3(scaleDown, scaleDown, scaleDown);
							} else {
								transform.localScale = new Vector3(scaleUp, scaleUp, scaleUp);
							}
						} else {
							transform.localScale = new Vector3(scaleUp, scaleUp, scaleUp);
                        }
                    }
                    // Saat tombol dilepaskan ke default ulang
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                        transform.localScale = new Vector3(scaleUp, scaleUp, scaleUp);
                    }
                }
            }
        }
	}
}
