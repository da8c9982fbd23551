using UnityEngine;

public class LevelButtonArt : MonoBehaviour {

    public enum levelStates { Closed, Open, Cleared };

    private bool showStepsRing;
    private bool showBombsRing;
    public levelStates levelState;

    public Transform bombsRing;
    public Transform stepsRing;
    public Renderer diamond;

    public Material[] clearMaterials;

    public Material dataMaterial;
    public float speed;
    private float offset;
    private float timer;

    private static bool isFirstInstance;
    private bool updateMaterial;

    /// <summary>
    /// The first instance to wake drives the shared material scroll; later ones keep their own
    /// flag off so the shared material is offset once per frame, not once per button.
    /// </summary>
    void Awake()
    {
        if (!isFirstInstance)
        {
            updateMaterial = true;
            isFirstInstance = true;
        }else {
            updateMaterial = false;
        }
    }

    /// <summary>
    /// Lets the first instance of the next map load drive the scroll.
    /// </summary>
    void OnDestroy()
    {
        if (updateMaterial) isFirstInstance = false;
    }

    /// <summary>
    /// clearMaterials needs at least three entries: 0 cleared, 1 closed, 2 open.
    /// </summary>
    public void SetLevelState(levelStates newState, bool hasBombs, bool hasSteps)
    {
        switch (newState)
        {
            case levelStates.Cleared:
                diamond.sharedMaterial = clearMaterials[0];
                break;
            case levelStates.Open:
                diamond.sharedMaterial = clearMaterials[2];
                break;
            case levelStates.Closed:
                diamond.sharedMaterial = clearMaterials[1];
                break;
        }

        bombsRing.renderer.enabled = hasBombs;
        stepsRing.renderer.enabled = hasSteps;
    }

	void Update () {

        if (updateMaterial)
        {
            // Wraps the offset back by one so it stays near 0..1; a texture offset repeats every
            // unit.
            if (timer > 1)
            {
                timer--;
            }

            timer += Time.deltaTime * speed;
            dataMaterial.SetTextureOffset("_MainTex", new Vector2(timer, 0));
        }
	}
}
