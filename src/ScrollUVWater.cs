using UnityEngine;

public class ScrollUVWater : MonoBehaviour
{
    public Vector2 AnimatRate = new Vector2(0f, 0f);
    private Vector2 UVOffs = Vector2.zero;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Rate is UV units per second; the offset accumulates without wrapping.
        UVOffs += (AnimatRate * Time.deltaTime);
        // Renderer.materials returns this renderer's own instances, so the shared material is
        // untouched.
        GetComponent<Renderer>().materials[0].SetTextureOffset("_MainTex", UVOffs);
    }
}
