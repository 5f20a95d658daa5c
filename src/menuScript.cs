using UnityEngine;

public class menuScript : MonoBehaviour {

    private float timer;
    public float speed = 4f;
    private float size;
    private Vector3 scale;

    public bool playAnimation;
    public bool isMenuLeft; /*Variable to check if the left now the menu*/

    // Use this for initialization
    void Start() {
        playAnimation = false;
        isMenuLeft = false;
        scale = gameObject.transform.localScale;
    }

    // Update is called once per frame
    void Update() {



        if (playAnimation == true) {
            //Animation Sine
            timer = (timer + Time.deltaTime) % (Mathf.PI * 2);
            size = Mathf.Sin(timer * speed) * 0.2f;
            gameObject.transform.localScale = scale + new Vector3(1, 1, 0) * size;
            // Once the pointer has left, the pulse stops near its base scale, so the button ends
            // up close to its original size.
            if (isMenuLeft == true && size < 0.01f && size > -0.01f) {

                playAnimation = false;

            }

        }

    }
    void OnMouseEnter() {

        playAnimation = true;
        isMenuLeft = false;
    }
    void OnMouseExit() {
        isMenuLeft = true;
    }

}
