/*
 * Captures one rendered camera frame. Start makes sure a screen-sized RenderTexture with a 16-bit
 * depth buffer exists, then deactivates the object. Once reactivated, OnRenderImage copies the
 * frame into that texture, passes it to RenderImageCallBack and deactivates again.
 */
using UnityEngine;

public class YXBufferCameraImg : MonoBehaviour
{
	public RenderTexture renderTexture;
	// Use this for initialization
  void Start()
  {
    if (!renderTexture)
    {
      renderTexture = new RenderTexture(Screen.width, Screen.height, 16);
      renderTexture.Create();
    }
    gameObject.SetActive(false);
  }
  public System.Action<Texture> RenderImageCallBack;
	void OnRenderImage(RenderTexture src, RenderTexture dest)
	{
		Graphics.Blit(src, renderTexture);
    if (RenderImageCallBack != null)
    {
      RenderImageCallBack(renderTexture);
    }
    gameObject.SetActive(false);
	}
}
