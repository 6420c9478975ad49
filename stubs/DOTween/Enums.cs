// Stand-in for DOTween's enums and delegates (Ease, LoopType, RotateMode, TweenCallback,
// DOGetter, DOSetter): the members the game names, plus Linear for sequences and plain timers.
namespace DG.Tweening {
  public enum Ease {
    Linear,
    InQuad,
    OutQuad,
    InOutQuad,
    InBack,
    OutBack
  }

  public enum LoopType {
    Restart,
    Yoyo,
    Incremental
  }

  public enum RotateMode {
    Fast,
    LocalAxisAdd
  }

  public delegate void TweenCallback();
  public delegate T DOGetter<out T>();
  public delegate void DOSetter<in T>(T new_value);
}
