/*
 * Holds usage samples for the quavoza helpers: per-user debug logging, download paths, image
 * creation, UI frame drawing, clipped drawing, delegate-based data passing, file and PlayerPrefs
 * saves, and prefab loading. The methods are private and independent. The one exception is
 * example_6, which wraps example_6_1 in a SendNewsData delegate and hands it to example_6_2 to
 * invoke.
 */
using UnityEngine;
using quavoza;
using System;

public class Example_YX
{
  void DebugerExample()
  {
    Debuger.setUserLog(new Debuger.USER[]{
      Debuger.USER.demo ,
      Debuger.USER.MuXian , });
    Debuger.setUserLog(
      Debuger.USER.MuXian ,
      true);
    Debuger.setUserLog(
      Debuger.USER.MuXian ,
      false);
    Debuger.Log("all", Debuger.USER.all);
    Debuger.Log("user1", Debuger.USER.MuXian);
    Debuger.Log("user2", Debuger.USER.ZhengXinyu);
    Debuger.Log("user3", Debuger.USER.YuanXing);
  }
  void drawString()
  {
  }

  void example_1()//字符串例子
  {     
    string path1 = saveData.getDownLoadPath("aa.png");
    Log.p(path1);
  }
  
  void example_2()//图片例子
  {
    string path1 = "persistentDataPath/aa.png";
    Image bmp1 = Image.createImage(path1);
  }

  void example_3()//GameUi例子
  {
  }

  void example_4(GameUi gui)//多元化的例子
  {
    //获的ui图片集的某帧
    gui.setUispAndUispres("uisp2","uispres2");
    // The alternate uisp pair is selected before the lookup. The frame is drawn only when
    // getFrameRect reports success. The original pair is restored afterwards so later drawing uses
    // it again.
    if(gui.getFrameRect("FBname1",false,5))
    {
      //绘制的某帧 
			gui.uispres.drawRegion(2,6,"ui1",null,gui.uisp,5,"FBname1", null, 0, 0);    
    }
    gui.setUispAndUispres("uisp","uispres");//设置回去原来的
  }

  void example_5(YXGraphics g)
  {
    //绘制的裁剪的图片
    Image bmp1 = null;
    // bmp1 is always null at this point, so a 1x1 image with the given colour value is created
    // before every clipped draw.
    if(bmp1 == null)
      bmp1 = Image.createColorImage(1,1,0xff000000,true);//创建透明的颜色图片
    g.drawClipImage( bmp1, new float[][]{
      new float[]{0f,0f,50f,50f},new float[]{80,80,50,50},
    },true,new float[]{0.8f,0.5f});

  }
  //发送数据
  void example_6()
  {
    SceneDataUI.SendNewsData sud1 = new SceneDataUI.SendNewsData(example_6_1);

    example_6_2(sud1);
  }
  object example_6_1(object ob)
  {
        Debuger.Log("vvv", Debuger.USER.all);
    return new int[]{1,2,3};
  }
  void example_6_2(Delegate ob1)
  {
    if(ob1 !=null)
    {
      
      // The parameter is typed as Delegate, so it is cast back to SendNewsData before invoking.
      // With example_6_1 the result is the array {1, 2, 3}.
      object ob = ((SceneDataUI.SendNewsData)ob1).Invoke(null);
      
      Log.p(ob);
    }
  }
  //存档代码
  void example_8()
  {
    // The record list mixes an int array, a string array and a plain string. saveFile and readFile
    // round-trip it through test.bytes under the persistentDataPath/ prefix.
    Vector recordDatas = new Vector();
    recordDatas.add(new int[]{1,2,3,4});
    recordDatas.add(new string[]{"ddd","abcd"});
    recordDatas.add("abcd");
    string fileName = "test.bytes";
    //存文件
    saveData.saveFile(recordDatas,fileName);
    //读文件
    recordDatas = saveData.readFile(fileName);
    //存盘
    PlayerPrefs.SetInt("a1", 1);
    //读盘
    int ie = PlayerPrefs.GetInt("a1");
    PlayerPrefs.Save();
  }

  void example_7()// ResourcesManager 例子
  {
    yxpublic.Resources_LoadGameObject("prefab/sprite/zhujiao.prefab");
  }
  void LoadGameobject(int type = 1, UnityEngine.Object ob = null, GameObject go1 = null)
  {
    switch (type)
    {
      case 0:
        {
          break;
        }
      case 1:
        {
          break;
        }
      case 2:
        {
          break;
        }
      default:
        break;
    }
  }
}
