[global::System.Serializable]
public partial class AnimationScrollTexture_XY : global::UnityEngine.MonoBehaviour
{
    public AnimationScrollTexture_XY()
    {
        this.XSpeed = 0.25f;
        this.YSpeed = 0.25f;
    }

    /// <summary>
    /// The offset derives from absolute Time.time rather than accumulating each step, so the
    /// fixed-step rate never affects scroll speed.
    /// </summary>
    public virtual void FixedUpdate()
    {
        // The negated speed scrolls the texture backwards: a speed of 0.25 at 4 seconds gives -1.
        float xU = global::UnityEngine.Time.time * -this.XSpeed;
        float yU = global::UnityEngine.Time.time * -this.YSpeed;
        // The x offset adds YU and the y offset adds XU.
        this.GetComponent<global::UnityEngine.Renderer>().material.mainTextureOffset = new global::UnityEngine.Vector2(xU + this.YU, yU + this.XU);
    }

    public virtual void Main()
    {
    }
}
