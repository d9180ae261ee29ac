/*
 * Spins a wheel with torque from the arrow keys and feeds its spin rate into a material's
 * _MotionAmount property for per-object motion blur.
 */
using UnityEngine;
using UnityEngine.PostProcessing;

public class ExampleWheelController : MonoBehaviour {
    public float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;
    static class Uniforms {
        /// <summary>
        /// The shader property ID is looked up once and reused every frame.
        /// </summary>
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    void Start() {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raised above Unity's default cap so the wheel can spin fast enough for the blur to
        // build.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update() {
        // Rear drive
        if (Input.GetKey(KeyCode.UpArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        else if (Input.GetKey(KeyCode.DownArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);

        // We're using the wheel angular velocity to drive the per-object motion blur amount
        // It could be anything that you find suitable.
        // By default motion vectors are centered around mid grey, it's up to the shader to
        // apply the right offset/scale to get them into a proper representation
        float angularVelocity = -m_Rigidbody.angularVelocity.x / 100f;

        // Example: a spin of -40 rad/s on x gives 0.4, which is clamped to 0.25; the renderer is
        // optional and skipped when unset.
        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(angularVelocity, -0.25f, 0.25f));
    }
}
