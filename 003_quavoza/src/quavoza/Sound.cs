/*
 * Wraps an AudioClip and attaches it to scene objects for playback. createSound picks the source
 * the same way as prefabs: a WWW-read InputStream leaves sound1 unset until start is run as a
 * coroutine, while an empty stream for a Resources/ path loads the clip at once. The static
 * helpers make sure the target object has an AudioSource, plus an AudioListener for the player
 * setups. They play the sound either looped from the source's clip or as a one-shot. Every entry
 * point returns null or does nothing when yxpublic.canuseSound is false.
 */
using System;
using System.Collections;
using UnityEngine;

namespace quavoza
{

    public class Sound
    {
        public InputStream wwwins;
        public AudioClip sound1;



        //释放
        public void dispose()
        {
            yxpublic.Destroy(sound1,false,0);
            return;
        }

        /// <summary>
        /// 设置并开始播放声音
        /// </summary>
        /// <param name="objName">声音载体对象名</param>
        /// <param name="soundName">声音文件名</param>
        /// <returns></returns>
        public static Sound setSoundPlayerAndListerner(string objName, string soundName)
        {
            if(!yxpublic.canuseSound )
            {
                return null;
            }
            // GameObject.Find only finds active objects; with no match nothing is created and null
            // is returned.
            GameObject obj = GameObject.Find(objName);
            if (obj != null)
            {
                Sound p1s = createSound(soundName);

                // Plays looped, replacing the source's clip with the new one.
                setSound(obj, p1s, true, true, true);
                setSoundListener(obj);
                return p1s;
            }
            return null;
        }

        public static Sound setSoundPlayerAndListerner(GameObject tf, string soudName)
        {
            if (!yxpublic.canuseSound)
            {
                return null;
            }
            Sound p4s = createSound(soudName);
            setSound(tf, p4s, true, true, true);
            setSoundListener(tf);
            return p4s;
        }

        //设置监听器
        public static void setSoundListener(GameObject obj)
        {
            if (obj != null)
            {
                AudioListener adu = obj.GetComponent<AudioListener>();
                if (adu == null)
                {
                    AudioListener ad = obj.AddComponent<AudioListener>();
                }
            }
        }


        //在某个点上播放
        public static void playShot(GameObject tf, string soundName)
        {
            if (!yxpublic.canuseSound)
            {
                return;
            }
            Sound p8s = createSound(soundName);
            // Not looped and without replacing the source's clip: PlayOneShot plays sound1 over
            // whatever the source holds.
            setSound(tf, p8s, false, true, false);
            if (p8s != null)
            {
                p8s.dispose();
            }
            p8s = null;
        }


        public static void setSound(GameObject obj, Sound sound, bool loop, bool play, bool addSoundClip)
        {
            if (obj != null && sound != null)
            {
                // Called first so an AudioSource exists before GetComponent reads it below.
                sound.setSoundToObject(obj, addSoundClip);
                AudioSource a = obj.GetComponent<AudioSource>();
                a.loop = loop;
                if (play)
                {
                    if (addSoundClip)
                    {
                        a.Play();
                    }
                    else
                    {
                        a.PlayOneShot(sound.sound1);
                    }
                }
            }
        }



        public static void close( GameObject obj)
        {
            AudioSource a = obj.GetComponent<AudioSource>();
            if (a != null)
            {
                a.Stop();
            }
        }

        public void setSoundToObject(GameObject obj, bool addSoundClip)
        {
            AudioSource a = obj.GetComponent<AudioSource>();
            // A UnityEngine.Object converts to false when missing or destroyed, so a source is
            // added only when there is none. The old clip is passed to yxpublic.Destroy before
            // sound1 replaces it.
            if (a == false)
            {
                AudioSource ad = obj.gameObject.AddComponent<AudioSource>();
                if (addSoundClip)
                {
                    yxpublic.Destroy(ad.clip,false,0);
                    ad.clip = null;
                    ad.clip = sound1;
                }
            }
            else if (addSoundClip)
            {
                yxpublic.Destroy(a.clip,false,0);
                a.clip = null;
                a.clip = sound1;
            }
        }

        public IEnumerator start(MonoBehaviour tt, bool fromCache, int version)
        {
            if (wwwins != null)
            {
                // Fills sound1 from the finished WWW request and clears wwwins, so later calls do
                // nothing.
                yield return tt.StartCoroutine(wwwins.startwww(fromCache, version));
                sound1 = wwwins.getwww().audioClip;
                wwwins.close();
                wwwins = null;
            }
        }

        public static Sound createSound(string soundName)
        {
            if (!yxpublic.canuseSound)
            {
                return null;
            }
            InputStream ins = new InputStream(soundName, 0, (string)null);
            if (ins.iswwwReadFile)
            {
                Sound sd = new Sound();
                sd.wwwins = ins;
                return sd;
            }
            else
            {
                // As with prefabs, a readable non-WWW file gives null; only an empty stream for a
                // Resources/ path loads a clip.
                if (ins.available() == 0)
                {
                    //从resource中去读取文件
                    if (soundName.StartsWith("Resources/"))
                    {
                        soundName = yxpublic.getPath(soundName, true);
                        string tsd = null;
                        // The extension is split off and passed separately to Resources_Load, so a
                        // path ending sfx/hit.wav becomes sfx/hit and .wav; with no dot, the
                        // second argument stays null.
                        int p = soundName.LastIndexOf(".");
                        if (p != -1)
                        {
                            string tep = soundName.Substring(0, p);
                            tsd = soundName.Substring(p);
                            soundName = tep;
                        }
                        AudioClip ac = (AudioClip)yxpublic.Resources_Load(soundName, tsd, typeof(AudioClip),false);
                        Sound sd = new Sound();
                        sd.sound1 = ac;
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

    }
}
