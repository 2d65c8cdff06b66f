/*
 * Maps one row of a per-platform Bmob cloud table holding update, ad and payment settings, and
 * offers static helpers to seed, add, fetch and print rows. readFields and write convert each
 * property to and from the column of the same name, so the key strings in both must stay in step.
 * The seeding createTable queries the table, writes back rows whose platform name is in a fixed
 * list, and creates rows for names still missing. getTable hands the first row matching a platform
 * name to a callback.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using cn.bmob.api;
using cn.bmob.io;
using cn.bmob.tools;
using cn.bmob.response;
using cn.bmob.exception;
using cn.bmob.http;
/// <summary>
/// Game_GameUpdataInfoTable-游戏的表结构，不同平台各自维护Table
/// </summary>
public class YXPlatFormTable : BmobTable
{

    public YXPlatFormTable()
       : base()
    {

    }

    //需要将所有字段都写为属性格式，字段均为BmobTable所支持的类型

    //===================================游戏设置==========================
    //platFormName代表平台的名称
    //渠道名称区分大小写 "91","appchina", "baidu" ,"eoe" ,"goapk" ,"gfan" ,"mumayi" ,"UC" ,"mmw" ,"nduo" ,"360" ,"163" ,"unicom"(联通) ,"QQ" ,"telecom"（电信）
    #region 平台的参数
    public string platFormName { get; set; }
    //checkUpdata代表是否状态，每个渠道都有自己的审核状态，但名称要一致，必须不一样
    public BmobBoolean checkUpdata { get; set; }
    //version代表版本号，提示玩家可以升级，当不符合会提示去某个平台或指定网址去更新
    public string version { get; set; }
    //游戏的下载网址
    public string url { get; set; }
    //free如果使用这个表
    public BmobBoolean free { get; set; }

    //updataContent升级的内容
    public string updataContent { get; set; }
    //updataPackageName升级新的包名
    public string updataPackageName { get; set; }
    //平台的广告类型 0无广告 1admob广告平台
    public BmobInt adType { get; set; }
    //平台的支付类型   0无支付类型 1分享微信支付宝，2中国电信短信支付，3中国移动短信支付 4中国联通短信支付 5威锋豌豆币支付 6咪咕微信支付
    public BmobInt payType { get; set; }

    //==================平台的开关==========================
    //下线开关
    public BmobBoolean onLine { get; set; }
    //使用新的GUID方式的角色信息}, ==false则使用原来方式;
    public BmobBoolean useNewGuid { get; set; }//(理论上来说,只有游戏未发行之前可以随意改变，之后要留意之前已上传的角色数据,可能将导致原有角色信息丢失.)
    #endregion


    #region 可更改项
    /// <summary>
    /// Fills only platFormName, checkUpdata and version; every other column is left unset on the
    /// new row. The callback returns either way, so a failed create is not reported to the caller.
    /// </summary>
    public static void createTable(BmobUnity Bmob, string tableName, string platFormName, bool checkUpdata, string version)
    {
        YXPlatFormTable gus = new YXPlatFormTable();
        gus.platFormName = platFormName;
        gus.checkUpdata = checkUpdata;
        gus.version = version;

        Bmob.Create(tableName, gus, new BmobCallback<CreateCallbackData>((CreateCallbackData resp, BmobException exception) =>
         {
							//通过请求返回来判断该对象是否创建成功，异常则为空
							if (exception != null)
             {
                 return;
             }

            return;
         }));

    }

    //这一步是设置表格的初始化一套数据
    public static void createTable(BmobUnity Bmob, string tableName)
    {
        // Names are set to null as matching rows are found, so after the loop only platforms that
        // have no row remain non-null.
        string[] platFormName = { "ios", "default", "baidu", "QQ", "goapk", "gfan", "163", "mumayi", "UC", "mmw", "nduo", "eoe", "appchina", "91", "360", "none" };
        BmobQuery query = new BmobQuery();
        query.Count();
        Bmob.Find<YXPlatFormTable>(tableName, query, (response, exception) =>
          {
						//每次登入均进行设置，便于自己编号的看到
						if(exception != null)
              {
                  for (int i =0; i < platFormName.Length; i++)
                  {
                      if (platFormName[i] != null)
                      {
                          YXPlatFormTable.createTable(Bmob, tableName, platFormName[i], false, "1.0");
                      }
                  }
                  return;
              }
              List<YXPlatFormTable> list = response.results;
              foreach (YXPlatFormTable bean in list)
              {
                  for (int i = 0; i < platFormName.Length; i++)
                  {
                      // For example, if rows exist for "ios" and "baidu", both are written back
                      // with the values just read, and the other fourteen names are created below.
                      // A second row with an already matched name no longer matches, because its
                      // list entry is null by then.
                      if (bean.platFormName.Equals(platFormName[i]))//如果存在，那么从表格的数据中更新一次
				{
                          // The object sent is the one just read, so this write changes no values
                          // on the server.
                          Bmob.Update(tableName, bean.objectId, bean, (UpdateCallbackData resp1, BmobException exception1) =>
                              {
                                  if (exception1 != null)
                                  {
                                      return;
                                  }
                                  return;
                              }
                              );
                          platFormName[i] = null;
                      }
                 }

              }
              // Platforms added after a successful query start with checkUpdata true, unlike the
              // false used when the query fails.
              for (int i = 0; i < platFormName.Length; i++)
              {
                  if (platFormName[i] != null)
                  {
                      YXPlatFormTable.createTable(Bmob, tableName, platFormName[i], true, "1.0");
                  }
              }
              return;
          });
    }
    /// <summary>
    /// Forwards to the five-argument createTable, whose fourth parameter is checkUpdata.
    /// </summary>
    public static void addTable(BmobUnity Bmob, string tableName, string platFormName, bool free, string version)
    {
        YXPlatFormTable.createTable(Bmob, tableName, platFormName, free, version);
    }
 		//GetTableWidthObjectId:这边需要objectId参数，可以从之前表格的创建来的地方得到，指定表格的名字tableName那一行数据，因为有的表格仅仅存一行数据
 		//拿到回调的表格类对象
 		public static void GetTableWidthObjectId(BmobUnity Bmob, string tableName, string objectId)
    {
        // The fetched row is only logged as debug JSON and is not handed back to the caller.
        Bmob.Get<YXPlatFormTable>(tableName, objectId, new BmobCallback<YXPlatFormTable>((YXPlatFormTable resp, BmobException exception) =>
        {
            //判断是否需要重新获取，异常则为空
            if (exception != null)
            {
                return;
            }

            YXPlatFormTable data = resp;
            Debug.Log("获取的对象为： " + toString(data));
            return;
        }));
    }

    /// <summary>
    /// The callback, when non-null, is always invoked exactly once: with the first row whose
    /// platFormName equals the argument (case-sensitive), or with null on a query error or no
    /// match.
    /// </summary>
    public static void getTable(BmobUnity Bmob, string tableName, string platFormName, Action<YXPlatFormTable> callback)
    {

        BmobQuery query = new BmobQuery();
        query.Count();
        Bmob.Find<YXPlatFormTable>(tableName, query, (response, exception) =>
          {
              if (exception != null)
              {
                  if (callback != null)
                  {
				//判断是否需要更新，exception为空时，从resp中将平台对应的表格找到，返回回去
				callback.Invoke(null);
                  }
                  return;
              }
              List<YXPlatFormTable> list = response.results;
              foreach (YXPlatFormTable bean in list)
              {
                  // A row with no platFormName value would make Equals throw here.
                  if (bean.platFormName.Equals(platFormName))
                  {
                      if (callback != null)
                      {
                          callback.Invoke(bean);
                      }
                      return;
                  }

              }
              if (callback != null)
              {
                  callback.Invoke(null);
              }

          });
    }


    /// <summary>
    /// Uses the Bmob JSON adapter's debug formatter, so the output follows that library's layout.
    /// </summary>
    public static string toString(object obj)
    {
        return cn.bmob.json.JsonAdapter.JSON.ToDebugJsonString(obj);
    }



    #endregion
    #region BmobTable读取
    /// <summary>
    /// The base class reads its own fields first, then each property is read from the column with
    /// its own name.
    /// </summary>
    public override void readFields(BmobInput input)
    {
        base.readFields(input);
        platFormName = input.getString("platFormName");
        checkUpdata = input.getBoolean("checkUpdata");
        version = input.getString("version");

        url = input.getString("url");
        free = input.getBoolean("free");
        updataContent = input.getString("updataContent");
        updataPackageName = input.getString("updataPackageName");
        adType = input.getInt("adType");

        payType = input.getInt("payType");
        onLine = (input.getBoolean("onLine"));
        useNewGuid = input.getBoolean("useNewGuid");
    }
    #endregion
    #region BmobTable写入
    /// <summary>
    /// all is passed only to the base class; every property here is written regardless of its
    /// value.
    /// </summary>
    public override void write(BmobOutput output, bool all)
    {
        base.write(output, all);
        output.Put("platFormName", platFormName);
        output.Put("checkUpdata", checkUpdata);
        output.Put("version", version);

        output.Put("url", url);
        output.Put("free", free);
        output.Put("updataContent", updataContent);
        output.Put("updataPackageName", updataPackageName);
        output.Put("adType", adType);
        output.Put("payType", payType);
        output.Put("onLine", onLine);
        output.Put("useNewGuid", useNewGuid);
    }

    #endregion

    #region 回调方法

    private void createOpCallback()
    {
        YXPlatFormTable gus = new YXPlatFormTable();
        gus.platFormName = "default";
        gus.checkUpdata = false;
        gus.version = "1.0";
        gus.url = "";
        gus.free = true;
        gus.updataContent = "";

        gus.updataPackageName = "test.apk";
        gus.adType = 0;
        gus.payType = 0;
        gus.onLine = false;
        gus.useNewGuid = true;
    }

    #endregion
}
