// Stand-ins for third-party code (not the libraries themselves). Bare declarations, owned by the plugins helper,
// to be replaced type by type by real stand-in code in other files of this folder.
namespace quavoza { public class iTween : UnityEngine.MonoBehaviour { public enum EaseType { linear } public enum LoopType { none } } }
namespace MyJson { public interface IJsonNode { } }
public interface IComponentParser { }
namespace cn.bmob.api { public class BmobUnity { } }
namespace cn.bmob.io { public class BmobTable { public virtual void readFields(BmobInput input) { } public virtual void write(BmobOutput output, bool all) { } } public class BmobInput { } public class BmobOutput { } public class BmobBoolean { } public class BmobInt { } }
namespace cn.bmob.tools { class _Placeholder { } }
namespace cn.bmob.response { class _Placeholder { } }
namespace cn.bmob.http { class _Placeholder { } }
namespace cn.bmob.exception { class _Placeholder { } }
namespace Spine { public class AnimationState { } public class Event { } }
public class SkeletonAnimation : UnityEngine.MonoBehaviour { }
namespace CSLE { public class CLS_Content { public class Value { } } public class SInstance { } public interface ICLS_Type { } }
namespace CLRSharp { class _Placeholder { } }
namespace CodeStage.AntiCheat.ObscuredTypes { public struct ObscuredInt { } }
public class FractalNoise { }
public class LocalVersion { public class ResInfo { } }
namespace Model.IO { public class IClass1 { } }
