/*
 * Runs a full-screen loading phase before switching the scene UI. setToLoadIng is accepted only
 * while isLoadingType is 0; it stores the target UI and its options, sets loading type 1 and turns
 * off YXInput.loadEnabled. paint must run every frame: it draws either the userPaint hook or a
 * black screen with a message, moves from state 1 to 2 with a 0.2-second delay, and when that
 * delay runs out calls setToUI, which passes the stored options to SceneDataUI.setUiTo.
 * setIsLoadingType(0) ends the phase, runs endPaint and turns input back on through a coroutine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using quavoza;
public class YXLoadUI
{
    SceneDataUI sdui;
    Image loadBlackImg;
    public int isLoadingType;
    public int clearCurUI = 2;
    float addTime = 0f;
    public int uiIndex=0;
    bool canSetUI = false;
    public bool setpChangeIng = false;//false是最开始设置UI，true是更换界面时设置UI

    public System.Delegate sendNews1 = null;
    public bool trans = true;
    public bool useStartCoroutine = true;
    public YXLoadUI(SceneDataUI sdui1)
    {
        sdui = sdui1;
    }

    /// <summary>
    /// Every call first disables input. Only type 0 schedules it back on, so any other value leaves
    /// input off until a later call with 0.
    /// </summary>
    public void setIsLoadingType(int type1)
    {
        //游戏加载中时禁止掉整个游戏的输入系统，加载完恢复
        YXInput.loadEnabled = false;
        this.isLoadingType = type1;
        if (type1 == 0)
        {
            if (YXLoadUI.endPaint != null)
            {
                endPaint();
            }
            // Input is turned back on by a coroutine on YXCanvas.canvas after a zero-second wait
            // rather than directly.
            YXCanvas.canvas.StartCoroutine(setLoadEnable(true,0f));
            canSetUI = false;
        }
    }

    IEnumerator setLoadEnable(bool enable ,float time)
    {
        yield return new WaitForSeconds(time);
        YXInput.loadEnabled = enable;
    }


    public static System.Action<YXGraphics> userPaint;
    public static System.Action endPaint;
    public void setToLoadIng(int uiIndex, int clearCurUI = 2, bool setpChangeIng = false , bool trans = true, Delegate sendNews1 = null , bool useStartCoroutine = true)
    {
        if (this.isLoadingType != 0)
        {
            return;
        }
        // The hook is called once right away with the global graphics object, and then again from
        // paint on every loading frame.
        if (YXLoadUI.userPaint != null)
        {
            YXLoadUI.userPaint(YXGraphics.g);
        }
        canSetUI = true;
        this.uiIndex = uiIndex;
        this.clearCurUI = clearCurUI;
        this.setpChangeIng = setpChangeIng;
        this.trans = trans;
        this.sendNews1 = sendNews1;
		this.useStartCoroutine = useStartCoroutine;
        setIsLoadingType(1);
    }

    public void setToUI()
    {
        sdui.setUiTo(this.uiIndex, this.clearCurUI, this.setpChangeIng,trans,sendNews1,useStartCoroutine);
    }
    public void paint(YXGraphics g)
    {
        if (loadBlackImg == null)
        {
            // A 1×1 black image is created lazily and stretched over the screen plus a 50-pixel
            // margin on each side.
            loadBlackImg = Image.createImage(1, 1, true, 0, false, null);
            loadBlackImg.setARGB(Color.black, 0, 0, true);
        }
        switch (isLoadingType)
        {
            case 0:
                break;
            case 1:   //把要加载的UI处标记下
            case 2:   //开始绘制，同时记录加载的开始时间
                if (YXLoadUI.userPaint != null)
                {
                    YXLoadUI.userPaint(g);
                }
                else
                {
                    g.setClip(-50, -50, yxpublic.pwidth(true) + 100, yxpublic.pheight(true) + 100, 0, 0, 0);
                    g.fillRect(-50,-50, yxpublic.pwidth(true) + 100, yxpublic.pheight(true) + 100, Vector3.zero, 0, true, true, 0, false, true, loadBlackImg);
                    g.setFontColor(0xffffff);
                    GUI.color = g.guistyle.normal.textColor;
                    GUI.contentColor = g.guistyle.normal.textColor;
                    g.drawString("加载中,莫着急。。。", yxpublic.pwidth(true) / 2, yxpublic.pheight(true) / 2, 3, false, false);
                    g.endClip();
                    YXGraphics.endClipCamera();
                }
                
                // State 1 waits until a request has been stored. The 0.2 s countdown then lasts
                // about 12 frames at 60 fps.
                if (isLoadingType == 1 && canSetUI)
                {
                    
                    addTime = 0.2f;
                    isLoadingType = 2;
                }
                else if (isLoadingType == 2 && addTime > 0f)
                {
                    addTime -= Time.deltaTime;
                    if (addTime <= 0f)
                    {
                        // addTime ends at or below zero, so setToUI runs only once. The state
                        // stays 2 until setIsLoadingType(0) is called.
                        setToUI();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// After dispose, the next paint call creates the black image again.
    /// </summary>
    public void dispose()
    {
        if(loadBlackImg!=null)
        {
            loadBlackImg.dispose();
            loadBlackImg = null;
        }
    }
}
