/*
 * Builds one mesh per frame of a YXSpriteData. Each frame is a list of parts, and each part
 * becomes one quad with its own source rectangle, offset, size, transform and optional triangle
 * order. Vertex/UV data and triangle indices are cached per frame and built only on demand. The
 * material binds one texture per image slice, for up to cutTotal slices.
 */
namespace quavoza {
    using UnityEngine;
using System.Collections.Generic;
public class YXMeshArraySprite: YXMeshArray {
  private YXSpriteData map;

  /// <summary>
  /// The mesh caches are sized to the frame count in map. cutTotal is the number of image slices
  /// bound to the material.
  /// </summary>
  public YXMeshArraySprite(YXSpriteData map1,int cutTotal=1) {
    map=map1;
    this.cutTotal=cutTotal;
    initMeshArray(map.frameTotals);
  }

  /// <summary>
  /// The bounds are the frame's collide rectangle, converted from short to float.
  /// </summary>
  public override float[] getMeshBounds(int selectFrame) {
    short[] rect=map.framsCollides[selectFrame];
    float[] bounds={rect[0],rect[1],rect[2],rect[3]};
    return bounds;
  }

  public override Material getMaterial(int selectFrame) {
    return material[0];
  }

  /// <summary>
  /// Slot 0 gives cutImg. A higher slot gives cutImgOthers[select-1] when cutTotal&gt;1 and the
  /// index is in range; otherwise it falls back to cutImg. For example, select=2 gives
  /// cutImgOthers[1].
  /// </summary>
  public override Image getImage(int selectFrame,int select=0) {
    if(select>0 && cutTotal>1 && map.cutImgOthers!=null && select<=map.cutImgOthers.Length) {
      return map.cutImgOthers[select-1];
    }
    return map.cutImg;
  }

  public override int getImageWidth(int selectFrame) {
    if(cutTotal>1) {
      // With several slices, the texture width comes from srcWidth rather than from the first
      // slice's image.
      return(int)map.srcWidth;
    }
    Image image=getImage(selectFrame,0);
    return image==null?0:image.getWidth(true);
  }

  public override void setMaterial(int selectFrame) {
    if(material[0]==null) {
      createMaterial(0);
      material[0].SetTexture("_MainTex",getImage(selectFrame,0).getImage());
      // Extra slices are bound as _MainTex1 up to _MainTex(cutTotal-1). For example, cutTotal=3
      // binds _MainTex, _MainTex1 and _MainTex2.
      for(int i=1; i<cutTotal; i++) {
        material[0].SetTexture("_MainTex"+i,getImage(selectFrame,i).getImage());
      }
    }
  }

  //选择要渲染的帧
  public override Mesh getSelectMesh(int selectFrame,int spTransform,int mirror,bool onlyChange,GameObject obj1=null) {
    // A frame without part data returns null before any cache is touched.
    if(map.frames[selectFrame]==null) {
      return null;
    }
    initMeshArray(map.frameTotals);
    Image image=getImage(selectFrame,0);
    Mesh resultMesh=getMesh(selectFrame,mirror,image);
    bool selectChange=false;
    if(meshVertice[selectFrame]==null) {
      float texWidth=getImageWidth(selectFrame);
      float texHeight=getImageHeight(selectFrame);
      float[] meshBounds=getMeshBounds(selectFrame);
      List<Vector3> vertices=new List<Vector3>();
      List<Vector2> uvs=new List<Vector2>();
      float[] cutRect=new float[6];
      float[] xy=new float[2];
      float[][] arrayxys=new float[2][];
      // Part layout: [0..3] is the source rectangle, [4..5] the offset, [6] the transform, [7..8]
      // an optional size and [10] an optional triangle order. Without [7..8], the size is the
      // source width and height. For example, the part {10,20,30,40,5,6,0} gives cutRect
      // {10,20,30,40,30,40} and xy {5,6}.
      for(int i=0; i<map.frames[selectFrame].Length; i++) {
        if(map.frames[selectFrame][i]==null) {
          continue;
        }
        for(int j=0; j<4; j++) {
          cutRect[j]=map.frames[selectFrame][i][j];
          if(j<2) {
            xy[j]=map.frames[selectFrame][i][j+4];
            if(map.frames[selectFrame][i].Length>7) {
              cutRect[j+4]=map.frames[selectFrame][i][j+7];
            } else {
              cutRect[j+4]=map.frames[selectFrame][i][j+2];
            }
          }
        }
        if(map.frames[selectFrame][i].Length>7) {
          arrayxys[0]=new float[]{xy[0],xy[1]+cutRect[5],xy[0],xy[1],xy[0]+cutRect[4],xy[1],xy[0]+cutRect[4],xy[1]+cutRect[5]};
        } else {
          arrayxys[0]=new float[]{xy[0],xy[1]+cutRect[3],xy[0],xy[1],xy[0]+cutRect[2],xy[1],xy[0]+cutRect[2],xy[1]+cutRect[3]};
        }
        arrayxys[1]=new float[]{cutRect[0],cutRect[1]+cutRect[3],cutRect[0],cutRect[1],cutRect[0]+cutRect[2],cutRect[1],cutRect[0]+cutRect[2],cutRect[1]+cutRect[3]};
        int spriteTransform;
        // When existTransFormImage is set, part transforms are ignored and 0 is used instead.
        if(map.existTransFormImage) {
          spriteTransform=0;
        } else {
          spriteTransform=(int)map.frames[selectFrame][i][6];
        }
        int triangleSort=0;
        if(map.frames[selectFrame][i].Length>10) {
          if(map.frames[selectFrame][i][10]!=0) {
            triangleSort=(int)map.frames[selectFrame][i][10];
          }
        }
        // z stays 0 unless the setZpos callback gives the part a depth.
        float z=0;
        if(setZpos!=null) {
          setZpos(ref z,i);
        }
        setVerticeAndUVS(selectFrame,arrayxys,spriteTransform,cutRect,xy,vertices,uvs,meshBounds,texWidth,texHeight,false,z,triangleSort);
      }
      meshVertice[selectFrame]=null;
      meshVertice[selectFrame]=vertices.ToArray();
      meshUV[selectFrame]=null;
      meshUV[selectFrame]=uvs.ToArray();
      selectChange=true;
    }
    // Each non-null part adds six indices, offset by 4 for every earlier non-null part. For
    // example, the second part gives 4,5,6,6,7,4.
    if((mirror!=1 && meshTriangles[selectFrame]==null) || (mirror==1 && mirrorMeshTriangles[selectFrame]==null)) {
      int totalIndex=0;
      int[] rectIntMeshTriangles={0,1,2,2,3,0};
      List<int> indices=new List<int>();
      float[] meshBounds=getMeshBounds(selectFrame);
      for(int i=0; i<map.frames[selectFrame].Length; i++) {
        if(map.frames[selectFrame][i]==null) {
          continue;
        }
        int triangleSort=0;
        if(map.frames[selectFrame][i].Length>10) {
          if(map.frames[selectFrame][i][10]!=0) {
            triangleSort=(int)map.frames[selectFrame][i][10];
          }
        }
        // setTrianglesSort rewrites the shared index pattern by reference. The reordering
        // therefore carries over to later parts in this loop.
        if(triangleSort!=0 && setTrianglesSort!=null) {
          setTrianglesSort(ref rectIntMeshTriangles,triangleSort);
        }
        for(int j=0; j<rectIntMeshTriangles.Length; j++) {
          indices.Add(rectIntMeshTriangles[j]+totalIndex);
        }
        totalIndex+=4;
      }
      if(mirror!=1 && meshTriangles[selectFrame]==null) {
        meshTriangles[selectFrame]=null;
        meshTriangles[selectFrame]=indices.ToArray();
      } else if(mirror==1 && mirrorMeshTriangles[selectFrame]==null) {
        mirrorMeshTriangles[selectFrame]=null;
        mirrorMeshTriangles[selectFrame]=indices.ToArray();
        // Only the mirror==1 cache is passed through MeshMirror.
        MeshMirror(mirrorMeshTriangles[selectFrame]);
      }
      selectChange=true;
    }
    // With onlyChange set, the mesh is pushed only if vertices or triangles were rebuilt in this
    // call.
    if(!onlyChange || selectChange) {
      setMesh(resultMesh,selectFrame,mirror,obj1);
    }
    return resultMesh;
  }
}
}
