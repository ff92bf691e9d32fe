// Stand-in for Unity's image effect BlurEffect, which GameGui only declares: nothing is rendered.
public class BlurEffect : UnityEngine.MonoBehaviour { }
