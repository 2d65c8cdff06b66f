// Bare declarations of the game's missing classes, owned by the game-classes helper; each is replaced by its own file.
public class YXBaseUnityScript_h : UnityEngine.MonoBehaviour { }
public class YXBaseTrigger { public enum TriggerType { ExitScene } }
public class YXBaseTriggerValue : UnityEngine.MonoBehaviour { public virtual void init() { } public virtual void setTrigger() { } }
public class YXGameTriggerControl : UnityEngine.MonoBehaviour { }
public class UI_gaodianwar_GamePlay : YXbaseUIInterFace { }
public class UI_gaodianwar_MainMenu : YXbaseUIInterFace { }
public class UI_gaodianwar_GiftBag : YXbaseUIInterFace { }
public class UI_gaodianwar_Achievement : YXbaseUIInterFace { }
public class AndroidTools { }
namespace yxgamemiddle { class _Placeholder { } }
namespace yxmessage { class _Placeholder { } }
namespace yxframe { class _Placeholder { } }
namespace yxmiddletool { class _Placeholder { } }
namespace yxprotobuf { class _Placeholder { } }
namespace dataconversion { class _Placeholder { } }
namespace proto { class _Placeholder { } }
namespace Assets.Scripts { class _Placeholder { } }
