using UnityEngine;
using quavoza;
using System;

/// <summary>
/// Empty template of SceneDataUI_Base. init and dispose do nothing, and setUiTo returns false
/// without changing any UI.
/// </summary>
public class SceneDataUI_example:SceneDataUI_Base
{
	public SceneDataUI_example(SceneDataUI sd1):base(sd1)
  {
  }
  public override void init()
	{
  }
  public override void dispose()
	{
  }
  /// <summary>设置UI流程，重写的时候，必须调用sd1.setpChangeIng=true和sd1.curStepUIIndex = selectIndex
  /// 重写的后面的代码应该copy 
  /// Init_SubUI_Image_Load.setUiTo(selectIndex,clearCurUI);
  ///  SceneDataUI.setUiTo(ref selectIndex,ref clearCurUI);
  /// </summary>
  /// <param name="selectIndex">Select index. 选择的UI序号</param>
  /// <param name="clearCurUI">Clear current user interface.是否清除原来的UI</param>
  public override bool setUiTo(int selectIndex, int clearCurUI, bool setpChangeIng = false,Delegate sendNews1 = null)
	{
    return false;
	}
}
