/*
 * Scrolls the main texture of this renderer's shared material sideways at speed units per second,
 * so every object using that material scrolls with it.
 */
using UnityEngine;

public class ScrollMaterial : MonoBehaviour {

    private float offset;
    private float timer;
    public float speed;

    private Material dataMaterial;

	void Start () {

        dataMaterial = renderer.sharedMaterial;
	}

	void Update () {

        if (timer > 1)
        {
            timer--;
        }

        timer += Time.deltaTime * speed;

        dataMaterial.SetTextureOffset("_MainTex", new Vector2(timer, 0));
	}
}
