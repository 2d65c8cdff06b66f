/*
 * Keeps a sprite-based object following a target point in 2D, in edit mode as well as play mode.
 * setDirectionToMousePosition takes the target from moveToTransform or the pointer and, past a
 * small distance, turns and moves the object onto it. Update pins the object beside the screen
 * center and swaps its sprite for a fixed region of the same texture each frame.
 */
using UnityEngine;
using quavoza;

namespace quavoza
{
[ExecuteInEditMode]
public class YXRopeController : MonoBehaviour
{
	public float moveSpeed = 0.1f;
    public float turnSpeed = 50f;
    public float distanceRate = 1f;
	public float moveMinDistance = 0.005f;
	public Vector3 xdpos = Vector3.up;

	public Camera camera2d;
	private Vector3 moveDirection; 
	public static int total;
	private int index;
	private bool as1;
	
	public int maxNode = 40;
	// Use this for initialization
	void Start ()
	{
	}

	// scale
	public void extrudeToPosition(Vector3 moveToward)
	{
		moveToward.z = transform.position.z;

		float distance = Vector3.Distance (transform.position, moveToward);
    	Log.p (distance);

		Vector3 direction = (moveToward - transform.position);
		direction.z = 0;
		direction.Normalize();

		Vector3 distans = this.transform.localScale;
    	// The scale becomes the unit direction times the distance, ignoring z; from (0,0) to (3,4)
    	// that is a scale of (3, 4, 0).
    	distans = direction * distance;
		this.transform.localScale = distans;
	}

	// rotation
	public void setDirectionToPosition(Vector3 moveToward)
	{
		Vector3 direction = (moveToward - transform.position);
		direction.z = 0;
		direction.Normalize();

	  float _angle = Vector3.Angle(direction, Vector3.right);

	   // Vector3.Angle returns 0 to 180, so targets below the object get a negative angle before
	   // addAngle is added.
	   if (direction.y < 0) 
	   {
	       _angle =-_angle;
	   }

	   _angle += addAngle;

	  // Slerp clamps its factor to 1: with turnSpeed 50 at 60 frames per second the factor is
	  // about 0.83, so the turn is nearly complete, and at 50 frames or fewer it snaps fully.
	  this.transform.rotation = Quaternion.Slerp( this.transform.rotation, Quaternion.Euler( 0f, 0f, _angle), turnSpeed*Time.deltaTime); 
	  moveDirection = direction;
	}

	public void setPositionToPosition(Vector3 moveToward)
	{
		moveToward.z = transform.position.z;
		this.transform.position = moveToward;
	}

	public void setDirectionToMousePosition()
	{
		Vector3 moveToward;
		if (moveToTransform == null)
		{
			if (Input.touchCount > 0) // 鼠标按下滑动处理视角
	        {
	            Vector2 _position = Input.GetTouch(0).position;   
	            // The pointer is converted with the canvas camera, not the camera2d field.
	            moveToward = YXCanvas.canvas.camera2d.ScreenToWorldPoint(_position);
	        }
	        else
	        {
	            moveToward = YXCanvas.canvas.camera2d.ScreenToWorldPoint(Input.mousePosition);
	        }
		}
		else
		{
			// 转换到世界坐标 获得方向
			moveToward = moveToTransform.TransformPoint(xdpos * distanceRate);
		}

		float distance = Vector3.Distance(this.transform.position, moveToward);
		// Below moveMinDistance the object is left as is, so tiny pointer moves do not re-aim it.
		if (distance > moveMinDistance)
		{
			setDirectionToPosition(moveToward);
			setPositionToPosition(moveToward);
		}
	}	

	public Transform moveToTransform;
	public SpriteRenderer as1a;
	public Sprite as1a2;
	public Rect as1a2_Vector4;
	public float addAngle;
	private Sprite createdSprite;
	void OnGUI()
	{
		GUI.Button(new Rect (yxpublic.pwidth(true) / 2, yxpublic.pheight(true) / 2, 50, 14), string.Empty);

		if (as1)
        {
	    	Vector3 scale = this.transform.localScale;
	    	scale.x =  scale.x * 50 / 13;
	    	float addScale = (scale.x - this.transform.localScale.x) / 2;
	    	float addPosx = addScale - this.transform.position.x;
	    	Vector3 pos = this.transform.position;
	    	this.transform.localScale = scale;   
	    	Log.p (addPosx);
	    	pos.x += addPosx;    
    		this.transform.position = pos;

    		Vector3 pos3 = YXMeshArray.ScreenPosToWorld(YXCanvas.canvas.camera2d, new Vector2(10, 0));
    		pos3.z = this.transform.position.z;
    		pos3.y = pos3.y * 0.43f;
    		pos3.x = pos3.x * 0.43f;
    		Debuger.Log(pos3, Debuger.USER.LINLOG);
    		this.transform.position = pos3;
    		as1 = true;
    	}
	}

	void Update()
	{
		if (camera2d == null)
		{
			return;
		}

		// The object is placed at the GUI point 50 pixels right of the screen center where OnGUI
		// draws its button.
		Vector3 longxia = YXMeshArray.GUIToWorldPoint(camera2d, new Vector3(yxpublic.pwidth(true) / 2 + 50, yxpublic.pheight(true) / 2, this.transform.position.z), true);
		this.transform.position = longxia;

		as1a = this.gameObject.GetComponent<SpriteRenderer>();
		if (as1a != null)
		{
			as1a2 = as1a.sprite;
			if (as1a2 == null)
			{
				return;
			}
			as1a2_Vector4 = as1a2.textureRect;
			Debuger.Log(as1a2_Vector4.ToString(), Debuger.USER.LINLOG);
			Debuger.Log(as1a2.rect.ToString(), Debuger.USER.LINLOG);
		}
		if (as1a == null)
		{
			return;
		}
		// Each frame builds a new sprite from a fixed pixel rect of the current texture with its
		// pivot at the bottom-left, assigns it, and only then destroys the previous one, so the
		// renderer never points at a destroyed sprite.
		Sprite sprite = Sprite.Create (as1a.sprite.texture, new Rect (1, 133, 46, 94), new Vector2(0, 0));
		as1a.sprite = sprite;
		if (createdSprite != null)
		{
			// Destroy is not allowed outside play mode, so edit-mode runs use DestroyImmediate.
			if (Application.isPlaying) Object.Destroy(createdSprite); else Object.DestroyImmediate(createdSprite);
		}
		createdSprite = sprite;
	}
}
}
