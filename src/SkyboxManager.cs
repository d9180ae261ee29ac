using UnityEngine;

public class SkyboxManager : MonoBehaviour
{
    public float RotationPerSecond = 1.0f;

    public Material Skybox;

    // Update is called once per frame
    protected void Update()
    {
        // rotate the skybox
        RenderSettings.skybox.SetFloat("_Rotation", Time.time * RotationPerSecond);
    }

    public void Awake()
    {
        // assign skybox
        RenderSettings.skybox = Skybox;
        RenderSettings.skybox.SetFloat("_Rotation", 0f);
    }
}
