/*
 * Shows a capture button. A click asks paintCanvas for a screen capture, and paint draws the
 * latest captured image at (100, 100), returning true only once an image exists.
 */
using UnityEngine;
using quavoza;

public class Example_CaptureScreenToImage
{
  static Image cimg = null;
  static void captureImageBack(object screenImage, object obj)
  {
    // Only the newest capture is kept, and the previous Image is disposed before it is replaced.
    if(cimg!=null)
    {
      cimg.dispose();
    }
    cimg = (Image)screenImage;
  }
  public static bool paint(YXGraphics g)
	{
    if(UnityEngine.GUI.Button(new Rect(0, 50, yxpublic.pwidth(),100), "截取屏幕"))
    {
      paintCanvas.CaptureScreenToImage(captureImageBack, null);
    }
    if(cimg!=null)
    {
      g.drawImage(cimg, 100f, 100f, 0);
      return true;
    }
		return false;
	}
}
