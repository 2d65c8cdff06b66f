/*
 * Holds game progress and stores it in PlayerPrefs under keys prefixed with gameName, with helpers
 * for binary record files in persistent data. The constructor reads only the highest passed scene.
 * init takes scene, life and jb from mvs public settings, load reads the four stored values, and
 * save writes them back and commits. A flag stored under the bare prefix key marks that a record
 * exists. save sets it unless changeState is false, and clearRecord wipes it along with every
 * other key.
 */
using UnityEngine;
using quavoza;

public class saveData
{
  public const string gameName = "yxtestgame_";
  public bool isNewGame;
  public int selectSceneIndex;
  public int passSceneMax;
  public int maxLife;
  public int jb;
  public const int SaveRms_recordIndex_Total = 20;
  public bool[] recordIndex = new bool[SaveRms_recordIndex_Total];
  public const int SaveRms_savetotal = SaveRms_recordIndex_Total + 5;
  public const int SaveRms_SkillMax_ = 8;
  public const int SaveRms_soldierMax_ = 9;
  public const int SaveRms_goodsMax_ = 3;
  public const int SaveRms_MSMax_ = 2;
  // User Value
  public sbyte newTeach;

  public saveData()
  {
    passSceneMax = 0;
    isNewGame = true;
    jb = 0;
    getMaxPassScene();
    initUser();
  }
  public void dispose()
  {
    
  }
  public void init()
  {
    selectSceneIndex = 0;
    selectSceneIndex = mvs.getPublicSet(1);
    maxLife = mvs.getPublicSet(0);
    jb = mvs.getPublicSet(9);
    initUser();
  }

  public int getSceneIndex()
  {
    return PlayerPrefs.GetInt(gameName + "selectSceneIndex");
  }
  public void load()
  {
    passSceneMax = PlayerPrefs.GetInt(gameName + "passSceneMax");
    selectSceneIndex = PlayerPrefs.GetInt(gameName + "selectSceneIndex");
    maxLife = PlayerPrefs.GetInt(gameName + "maxLife");
    jb = PlayerPrefs.GetInt(gameName + "jb");
    loadUser();
  }
  public void save(bool nosaveMaxScene = false, bool changeState = true, bool initData = false)
  {
    // initData resets progress to scene 0 and the default life before writing, so the reset values
    // are what gets stored.
    if(initData)
    {
      initUser();
      selectSceneIndex = 0;
      passSceneMax = 0;
      maxLife = mvs.getPublicSet(0);
    }
    if (!nosaveMaxScene)
    {
      // Unless nosaveMaxScene is set, the highest passed scene only grows. Selecting scene 5 with
      // 3 stored saves 5, while selecting 2 keeps 3.
      if (selectSceneIndex > passSceneMax)
      {
        passSceneMax = selectSceneIndex;
      }
    }
    PlayerPrefs.SetInt(gameName + "passSceneMax", passSceneMax);
    PlayerPrefs.SetInt(gameName + "selectSceneIndex", selectSceneIndex);
    PlayerPrefs.SetInt(gameName + "maxLife", maxLife);
    PlayerPrefs.SetInt(gameName + "jb", jb);
    saveUser();
    PlayerPrefs.Save();
    if (changeState)
      saveHaveRecords();
  }
  // 获得最大通过的关卡数
  public void getMaxPassScene()
  {
    passSceneMax = PlayerPrefs.GetInt(gameName + "passSceneMax");
  }
  // 有无记录
  public static bool havaRecord()
  {
    // GetInt yields 0 for a missing key, so a store where saveHaveRecords never ran reports no
    // record.
    if (PlayerPrefs.GetInt(gameName) == 0)
      return false;
    return true;
  }
  public static void clearRecord()
  {
    // DeleteAll removes every PlayerPrefs key, including those without this game's prefix.
    PlayerPrefs.DeleteAll();
  }
  // 保存有记录
  public void saveHaveRecords()
  {
    PlayerPrefs.SetInt(gameName, 1);
  }
  public void initUser()
  {
    // newTeach -1 is the starting value that the constructor, init and a save with initData all
    // restore.
    newTeach = -1;
  }
  public void loadUser()
  {
  }
  public void saveUser()
  {
  }

  // 获得服务器读取数据 路径
  public static string getDownLoadPath(string fileName)
  {
    return yxpublic.Application_persistentDataPath + "/" + fileName;
  }
  // 本地保存存档文件
  public static void saveFile(Vector datas, string fileName)
  {
    OutputStream os1 = new OutputStream("persistentDataPath/" + fileName);
    byte[] bytes = mvs.saveDatas(datas, null);
    os1.write(bytes);
    os1.close();
  }
  // 本地读取存档文件
  public static Vector readFile(string fileName)
  {
    // Reads the file saveFile writes under the same persistentDataPath/ prefix and decodes it with
    // mvs.getDatas, the counterpart of mvs.saveDatas.
    InputStream r = new InputStream("persistentDataPath/" + fileName, 0, null);
    if (r == null)
    {
      return null;
    }
    byte[] bytes = r.getBytes(0);
    r.close();
    Vector recordDatas = mvs.getDatas(bytes);
    return recordDatas;
  }

}
