// The rest of AnimationScrollTexture_XY: its scroll speeds (texture units per second) and fixed offsets.
public partial class AnimationScrollTexture_XY
{
    public float XSpeed;
    public float YSpeed;
    public float XU;
    public float YU;
}
