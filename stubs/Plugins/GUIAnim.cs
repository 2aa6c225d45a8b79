// Stand-in for the UI animation package: the base members GEAnim overrides, with no animation.
using UnityEngine;

public class GUIAnim : MonoBehaviour
{
    public virtual void Anim_Awake() { }
    public virtual void Anim_Start() { }
    public virtual void Anim_In_Move() { }
    public virtual void Anim_In_Rotate() { }
    public virtual void Anim_In_Scale() { }
    public virtual void Anim_In_Fade() { }
    public virtual void Anim_Out_Move() { }
    public virtual void Anim_Out_Rotate() { }
    public virtual void Anim_Out_Scale() { }
    public virtual void Anim_Out_Fade() { }
    public virtual void Anim_Idle_ScaleLoop(float delay) { }
    public virtual void Anim_Idle_StopScaleLoop() { }
    public virtual void Anim_Idle_FadeLoop(float delay) { }
    public virtual void Anim_Idle_StopFadeLoop() { }
}

public class GUIAnimSystem : MonoBehaviour
{
}
