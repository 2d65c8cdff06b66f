/*
 * Draws one image, or a rectangle of it, as a single textured quad. The constructors store the
 * image and source rectangle and size the mesh caches for one frame. getSelectMesh builds the
 * vertex, UV and triangle data for that frame once and caches it. Each drawFrame overload works
 * out a position, rotation and scale, and delegates to the Quaternion/int-mirror drawFrame. That
 * method either moves a GameObject or draws the mesh directly. The fields x, y, width and height
 * hold the rectangle the cached mesh was built from, so drawFrame clears the caches whenever a
 * caller passes a different rectangle.
 */
namespace quavoza {
    using UnityEngine;
using System.Collections.Generic;
public class YXMeshArrayImage: YXMeshArray {
  public Image img;
  public float x;
  public float y;
  public float width;
  public float height;
  /// <summary>
  /// drawFrame compares the requested zoom with these values. While they match, the cached
  /// meshSize[0] is used as the scale instead of being recomputed.
  /// </summary>
  public float zoomwidth=1;
  public float zoomheight=1;
  public YXMeshArrayImage() {}

  /// <summary>
  /// A width1 or height1 of 0 means the full image size: with a 64-pixel-wide image and width1=0,
  /// width becomes 64. createObejct builds the GameObject for slot 0 straight away.
  /// </summary>
  public YXMeshArrayImage(Image img1,int x1=0,int y1=0,int width1=0,int height1=0,int MaterialIndex1=0,bool createObejct=false,string objName=null,bool isStatic=true) {
    img=img1;
    x=x1;
    y=y1;
    width=width1;
    height=height1;
    if(width==0) {
      width=getWidth(true);
    }
    if(height==0) {
      height=getHeight(true);
    }
    initMeshArray(1);
    MaterialIndex=MaterialIndex1;
    if(createObejct) {
      createGameobject(0,Vector2.zero,objName,isStatic);
    }
  }

  /// <summary>
  /// Loads the image from a string through Image.createImage. Unlike the other constructor, it
  /// leaves MaterialIndex unchanged and creates no GameObject.
  /// </summary>
  public YXMeshArrayImage(string imgstr,int x1=0,int y1=0,int width1=0,int height1=0) {
    img=Image.createImage(imgstr);
    x=x1;
    y=y1;
    width=width1;
    height=height1;
    if(width==0) {
      width=getWidth(true);
    }
    if(height==0) {
      height=getHeight(true);
    }
    initMeshArray(1);
  }

  /// <summary>
  /// The image's meshImg back reference is cleared only when it points at this instance. img is
  /// then set to null, so getWidth(true) and getHeight(true) cannot be used after dispose.
  /// </summary>
  public override void dispose() {
    base.dispose();
    if(img!=null) {
      if(img.meshImg==this) {
        img.meshImg=null;
      }
      img.dispose();
    }
    img=null;
  }

  /// <summary>
  /// The origin is always 0,0, whatever x and y are, and selectFrame is ignored. A new array is
  /// returned on each call, so callers such as the int-transform drawFrame can scale it in place.
  /// </summary>
  public override float[] getMeshBounds(int selectFrame) {
    float[] bounds={0,0,width,height};
    return bounds;
  }

  public override Material getMaterial(int selectFrame) {
    return material[0];
  }

  public override Image getImage(int selectFrame,int select=0) {
    return img;
  }

  /// <summary>
  /// With true, the height is read from the image; with false, the stored source height is
  /// returned.
  /// </summary>
  public float getHeight(bool imgHeight=false) {
    return imgHeight?img.getHeight(true):height;
  }

  public float getWidth(bool imgWidth=false) {
    return imgWidth?img.getWidth(true):width;
  }

  /// <summary>
  /// The material is created lazily on the first call and the image texture is bound as _MainTex.
  /// Later calls do nothing, even if img has changed.
  /// </summary>
  public override void setMaterial(int selectFrame) {
    if(material[0]==null) {
      createMaterial(0);
      material[0].SetTexture("_MainTex",getImage(0,0).getImage());
    }
  }

  /// <summary>
  /// Vertices and UVs are built only when meshVertice for the frame is null. Triangles are cached
  /// separately for mirror==1 and for every other mirror value. So after a rectangle change clears
  /// the caches, the next call rebuilds both.
  /// </summary>
  public override Mesh getSelectMesh(int selectFrame,int spTransform,int mirror,bool onlyChange,GameObject obj1=null) {
    initMeshArray(1);
    Image image=getImage(selectFrame,0);
    Mesh resultMesh=getMesh(selectFrame,mirror,image);
    bool selectChange=false;
    if(meshVertice[selectFrame]==null) {
      float texWidth=getWidth(true);
      float texHeight=getHeight(true);
      float[] meshBounds=getMeshBounds(selectFrame);
      List<Vector3> vertices=new List<Vector3>();
      List<Vector2> uvs=new List<Vector2>();
      float[] cutRect=meshBounds;
      float[] xy=new float[2];
      // The first array holds the quad's corners at the origin, sized by the bounds. The second
      // holds the same corners in the image, offset by x and y. For example, x=8, y=4, width=32
      // and height=16 give {0,16,0,0,32,0,32,16} and {8,20,8,4,40,4,40,20}.
      float[][] arrayxys={new float[]{xy[0],xy[1]+cutRect[3],xy[0],xy[1],xy[0]+cutRect[2],xy[1],xy[0]+cutRect[2],xy[1]+cutRect[3]},new float[]{cutRect[0]+x,cutRect[1]+y+cutRect[3],cutRect[0]+x,cutRect[1]+y,cutRect[0]+x+cutRect[2],cutRect[1]+y,cutRect[0]+x+cutRect[2],cutRect[1]+y+cutRect[3]}};
      setVerticeAndUVS(selectFrame,arrayxys,0,cutRect,xy,vertices,uvs,meshBounds,texWidth,texHeight,false,0,0);
      meshVertice[selectFrame]=null;
      meshVertice[selectFrame]=vertices.ToArray();
      meshUV[selectFrame]=null;
      meshUV[selectFrame]=uvs.ToArray();
      selectChange=true;
    }
    if((mirror!=1 && meshTriangles[selectFrame]==null) || (mirror==1 && mirrorMeshTriangles[selectFrame]==null)) {
      int totalIndex=0;
      // Two triangles, 0-1-2 and 2-3-0, cover the four corners of the one quad. totalIndex stays 0
      // because there is only one quad.
      int[] rectIntMeshTriangles={0,1,2,2,3,0};
      List<int> indices=new List<int>();
      float[] meshBounds=getMeshBounds(selectFrame);
      for(int i=0; i<rectIntMeshTriangles.Length; i++) {
        indices.Add(rectIntMeshTriangles[i]+totalIndex);
      }
      totalIndex+=4;
      if(mirror!=1 && meshTriangles[selectFrame]==null) {
        meshTriangles[selectFrame]=null;
        meshTriangles[selectFrame]=indices.ToArray();
      } else if(mirror==1 && mirrorMeshTriangles[selectFrame]==null) {
        mirrorMeshTriangles[selectFrame]=null;
        mirrorMeshTriangles[selectFrame]=indices.ToArray();
        // The mirrored index cache gets MeshMirror applied; the plain cache is left unchanged.
        MeshMirror(mirrorMeshTriangles[selectFrame]);
      }
      selectChange=true;
    }
    // With onlyChange set, the mesh is pushed only if something was rebuilt in this call.
    if(!onlyChange || selectChange) {
      setMesh(resultMesh,selectFrame,mirror,obj1);
    }
    return resultMesh;
  }

  //x,y,zoomwidth,zoomheight表示动作的偏移和缩放
  public void drawFrame(YXGraphics g,float x,float y,float z,float offx,float offy,float width,float height,Quaternion rotion,int mirror,float zoomwidth1=1,float zoomheight1=1,bool addZ=true,bool drawNow=true,bool onlyChange=false,GameObject obj1=null) {
    // Nothing is drawn while YXCanvas.isRun reports false for the chosen draw mode.
    if(!YXCanvas.isRun(drawNow?1:0)) {
      return;
    }
    // A new source rectangle clears the cached mesh arrays, so createMeshs rebuilds them from the
    // new values.
    if(offx!=this.x || offy!=this.y || width!=this.width || height!=this.height) {
      setMeshArrayToNULL();
      this.x=offx;
      this.y=offy;
      this.width=width;
      this.height=height;
    }
    if(YXGraphics.moveCamera) {
      x+=YXCanvas.camera2dGUIX;
      y+=YXCanvas.camera2dGUIY;
    }
    float[] bounds=getMeshBounds(0);
    x-=g.scrollPos.x;
    y-=g.scrollPos.y;
    if(yxpublic.autoExtrudeMesh) {
      // The position is rescaled by the ratio of the two pwidth/pheight results. For example,
      // x=100 with a ratio of 1280/640 becomes 200.
      x=x*yxpublic.pwidth(true)/yxpublic.pwidth(false);
      y=y*yxpublic.pheight(true)/yxpublic.pheight(false);
    }
    Vector3 worldPos=getWorldPos(g.camera2d,x,y,bounds[2],bounds[3],0,true);
    if(addZ) {
      worldPos.z=z+yxpublic.getZ();
    } else {
      worldPos.z=z;
    }
    createMeshs(g,0,mirror,onlyChange);
    // Stops if no mesh exists for the chosen mirror after createMeshs.
    if((mirror==1?mirrorMesh[0]:mesh[0])==null) {
      return;
    }
    // With onlyCreate, the mesh is built but not positioned or drawn.
    if(onlyCreate) {
      return;
    }
    Vector3 scale=meshSize[0];
    if(this.zoomwidth!=zoomwidth1 || this.zoomheight!=zoomheight1) {
      // For example, bounds of 32x16 at zoom 2 are converted from a 64x32 screen size into a
      // world-space scale.
      scale=TransformSizeFromScreenToWorld(g.camera2d,new Vector2(bounds[2]*zoomwidth1,bounds[3]*zoomheight1));
    }
    meshM4.SetTRS(worldPos,rotion,scale);
    // drawObjects is a one-shot flag: it is cleared after the transform is applied once. The
    // transform goes to obj1 if one is given, otherwise to objMesh[0], which is created first if
    // it is missing. Otherwise the mesh is drawn immediately with SetPass and DrawMeshNow, or
    // queued with DrawMesh for g.camera2d on showLayer.
    if(drawObjects) {
      if(obj1!=null) {
        obj1.transform.position=worldPos;
        obj1.transform.rotation=rotion;
        obj1.transform.localScale=scale;
      } else {
        if(objMesh==null || objMesh[0]==null) {
          createGameobject(0);
        }
        if(objMesh!=null && objMesh[0]!=null) {
          objMesh[0].transform.position=worldPos;
          objMesh[0].transform.rotation=rotion;
          objMesh[0].transform.localScale=scale;
        }
      }
      drawObjects=false;
    } else {
      if(drawNow) {
        getMaterial(0).SetPass(0);
        Graphics.DrawMeshNow(mirror==1?mirrorMesh[0]:mesh[0],meshM4);
      } else {
        Graphics.DrawMesh(mirror==1?mirrorMesh[0]:mesh[0],meshM4,getMaterial(0),showLayer,g.camera2d);
      }
    }
  }

  /// <summary>
  /// Sets the given anchor for this call only and restores the previous one afterwards. If
  /// setAnchor reports a change, onlyChange is cleared so the mesh is pushed again.
  /// </summary>
  public virtual void drawFrame(YXGraphics g,float x,float y,float z,float offx,float offy,float width,float height,int transform,Vector2 anchor,Vector3 addAngles,float zoomwidth1=1,float zoomheight1=1,bool addZ=true,bool drawNow=true,float addAngle=0,bool onlyChange=false,GameObject obj1=null) {
    Vector2 anchor1=getAnchor(0);
    if(setAnchor(0,anchor)) {
      onlyChange=false;
    }
    drawFrame(g,x,y,z,offx,offy,width,height,transform,0,addAngles,zoomwidth1,zoomheight1,addZ,drawNow,addAngle,onlyChange,obj1);
    setAnchor(0,anchor1);
  }

  //deg为0-360度
  public virtual void drawFrameDeg(YXGraphics g,float x,float y,float z,float offx,float offy,float width,float height,float deg,Vector2 anchor,float zoomwidth1=1,float zoomheight1=1,bool addZ=true,bool drawNow=true,bool onlyChange=false,GameObject obj1=null) {
    // deg becomes a rotation about the Z axis. Mirror 0 is passed, so the unmirrored mesh is
    // always used.
    Quaternion q=Quaternion.Euler(new Vector3(0,0,deg));
    Vector2 anchor1=getAnchor(0);
    if(setAnchor(0,anchor)) {
      onlyChange=false;
    }
    drawFrame(g,x,y,z,offx,offy,width,height,q,0,zoomwidth1,zoomheight1,addZ,drawNow,onlyChange,obj1);
    setAnchor(0,anchor1);
  }

  /// <summary>
  /// Same temporary-anchor pattern as the Vector2 overload, with an explicit rotation and mirror 0.
  /// </summary>
  public virtual void drawFrame(YXGraphics g,float x,float y,float z,float offx,float offy,float width,float height,Quaternion rotion,Vector2 anchor,float zoomwidth1=1,float zoomheight1=1,bool addZ=true,bool drawNow=true,bool onlyChange=false,GameObject obj1=null) {
    Vector2 anchor1=getAnchor(0);
    if(setAnchor(0,anchor)) {
      onlyChange=false;
    }
    drawFrame(g,x,y,z,offx,offy,width,height,rotion,0,zoomwidth1,zoomheight1,addZ,drawNow,onlyChange,obj1);
    setAnchor(0,anchor1);
  }

  /// <summary>
  /// transform selects the shader, a position offset, a rotation through getQuaternion and a mirror
  /// through getMirror. The result is passed to the Quaternion/int-mirror overload.
  /// </summary>
  public virtual void drawFrame(YXGraphics g,float x,float y,float z,float offx,float offy,float width,float height,int transform,int anchor,Vector3 addAngles,float zoomwidth1=1,float zoomheight1=1,bool addZ=true,bool drawNow=true,float addAngle=0,bool onlyChange=false,GameObject obj1=null) {
    if(offx!=this.x || offy!=this.y || width!=this.width || height!=this.height) {
      this.x=offx;
      this.y=offy;
      this.width=width;
      this.height=height;
      setMeshArrayToNULL();
    }
    switch(transform) {
    // A transform of 8 puts the named shader on slot 1 and is then handled as 0. Any other value
    // restores firstShaderName on slot 0.
    case 8:
      if(!getShaderName(0).Equals("galrirex/clipAlpha_yx2_simply_cullfront")) {
        setShader(0,"galrirex/clipAlpha_yx2_simply_cullfront",1);
      }
      transform=0;
      break;
    default:
      if(!getShaderName(0).Equals(firstShaderName)) {
        setShader(0,firstShaderName,0);
      }
      break;
    }
    float[] bounds=getMeshBounds(0);
    // Bounds are scaled by the zoom before the offsets, so the offsets use the zoomed size.
    bounds[2]*=zoomwidth1;
    bounds[3]*=zoomheight1;
    // The offset depends on transform. With bounds of 32x16: case 3 adds 32 to x and 16 to y, case
    // 5 adds 16 to x, and case 7 adds 16 to x and 32 to y.
    switch(transform) {
    case 5:
      x+=bounds[3];
      break;
    case 3:
      x+=bounds[2];
      y+=bounds[3];
      break;
    case 6:
      y+=bounds[2];
      break;
    case 2:
      x+=bounds[2];
      break;
    case 7:
      x+=bounds[3];
      y+=bounds[2];
      break;
    case 1:
      y+=bounds[3];
      break;
    }
    x=MathC.getAnchorX(x,bounds[2],anchor);
    y=MathC.getAnchorY(y,bounds[3],anchor);
    Vector3 worldPos=getWorldPos(g.camera2d,x,y,bounds[2],bounds[3],0,true);
    Quaternion rotion=getQuaternion(transform,addAngles,addAngle);
    int selectMirror=getMirror(transform);
    createMeshs(g,0,selectMirror,onlyChange);
    drawFrame(g,x,y,z,offx,offy,width,height,rotion,selectMirror,zoomwidth1,zoomheight1,addZ,drawNow,onlyChange,obj1);
  }
}
}
