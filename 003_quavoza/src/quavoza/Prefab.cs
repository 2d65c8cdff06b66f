/*
 * Wraps a GameObject prefab that is either loaded at once from Resources or fetched later as an
 * asset bundle through an InputStream's WWW read. createPrefab decides which path applies; in the
 * WWW case the caller must then run start as a coroutine before prefabObject is set.
 */
using System;
using System.Collections;
using UnityEngine;

namespace quavoza
{
    public class Prefab
    {
        public InputStream wwwins;
        public GameObject prefabObject;

        public static Prefab createPrefab(string prefabName)
        {
            InputStream ins = new InputStream(prefabName, 0, (string)null);
            if (ins.iswwwReadFile)
            {
                Prefab sd = new Prefab();
                sd.wwwins = ins;
                return sd;
            }
            else
            {
                // A non-WWW stream with no bytes falls back to Resources for Resources/ paths,
                // with the extension cut off; a readable local file or any other path returns
                // null.
                if (ins.available() == 0)
                {
                    //从resource中去读取文件
                    if (prefabName.StartsWith("Resources/"))
                    {
                        prefabName = yxpublic.getPath(prefabName,true);
                        int p = prefabName.LastIndexOf(".");
                        if (p != -1)
                        {
                            prefabName = prefabName.Substring(0, p);
                        }

                        GameObject ac = (GameObject)yxpublic.Resources_Load(prefabName, yxpublic.hzprefab, typeof(GameObject),false);
                        Prefab sd = new Prefab();
                        sd.prefabObject = ac;
                        ins.close();
                        return sd;
                    }
                    else
                    {
                        ins.close();
                        return null;
                    }
                }
                else
                {
                    ins.close();
                    return null;
                }


            }

        }

        public IEnumerator start(MonoBehaviour tt,bool fromCache,int version)
        {
            // Runs once: wwwins is cleared afterwards, so a second call does nothing.
            if (wwwins != null)
            {
                yield return tt.StartCoroutine(wwwins.startwww(fromCache, version));
                WWW w = wwwins.getwww();
                prefabObject = (GameObject)w.assetBundle.mainAsset;

                wwwins.close();
                wwwins = null;
            }
        }


    }
}
