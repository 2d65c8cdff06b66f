/*
 * Finds groups of touching, equal numbers in the grid and negates every cell of each group larger
 * than two, then prints each row. findMap starts a search from every cell, beginning at the
 * bottom-right. find marks each visited cell by subtracting areaOff, so it turns negative and no
 * longer matches, and adds areaOff back to every collected cell afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
public class YXSearchChessMan : MonoBehaviour {
	public int[][] map=new int[][]{new int[]{5,9,1,1,1,2,3},
		                           new int[]{8,9,1,5,1,5,1},
		                           new int[]{8,1,1,2,1,3,5},
		                           new int[]{8,1,2,1,5,1,1},
		                           new int[]{8,1,1,5,2,1,1}
	};
	private int areaOff=99999;
	private List<int[]> curArray=new List<int[]>();
	void Start(){
		findMap ();
		printfMap ();
	}
	// Update is called once per frame
	void Update () {
	}
	public void printfMap(){
		for (int i = 0; i < map.Length; i++) {
			quavoza.Log.p (map[i]);
		}
	}
	public void findMap(){


		for (int i = map.Length -1; i>-1; i--) {
			for (int j = map [i].Length -1; j>-1; j--) {
				findMap (i, j);
			}
		}
	}
	public void findMap(int row,int line){
		curArray.Clear ();
		find (row, line);
		setCurArray ();
	}

	/// <summary>
	/// With the sample map, the four 8s in column 0 become -8, while the two 9s in column 1 stay
	/// positive. Negated cells fail canFind, so no search starts from them, but a group of zeros
	/// stays 0.
	/// </summary>
	public void setCurArray(){
		if (curArray.Count > 2) {
			for (int i = 0; i < curArray.Count; i++) {
				int[] cur=curArray[i];

				map [cur [0]] [cur [1]] = -map [cur [0]] [cur [1]];
			}
		}
	}
	public void setRowAndLine(int row,int line){
	}
	public bool canFind(int findRow,int findLine){
		bool b= map [findRow] [findLine] >= 0;

		return b;
	}
	public void find(int findRow,int findLine){
		int curType=-1;
		if (findRow >= map.Length||findLine>=map[findRow].Length) {
			return;
		}else{
			curType=map [findRow] [findLine];
			if (!canFind (findRow, findLine)) {
				return;
			}else{
				curArray.Add(new int[]{findRow,findLine});
				setRowAndLine (findRow, findLine);
				map [findRow] [findLine] -= areaOff;

			}
		}
		find(findRow, findLine, curType);
		for (int i = 0; i < curArray.Count; i++) {
			int[] cur=curArray [i];
			map [cur [0]] [cur [1]] += areaOff;
		}
	}


	private bool find(int findRow,int findLine,int curType){
		
		if (findRow >= map.Length||findLine>=map[findRow].Length) {
			return false;
		}

		int rowLength = map.Length;
		int lineLength = map [findRow].Length;

		int[] curType8=new int[]{-1,-1,-1,-1,-1,-1,-1,-1};
		// Indices 0 to 3 are left, right, up and down, and 4 to 7 are the diagonals. A diagonal
		// cell joins only if one of its two bordering sides matched in this call. i%2 picks left
		// or right and i/2 picks up or down, so index 5 (up-right) checks right and up.
		int[] findRow8=new int[]{findRow,findRow,  findRow-1,findRow+1,   findRow-1,findRow-1,   findRow+1,findRow+1  };
		int[] findLine8=new int[]{findLine-1,findLine+1,  findLine,findLine,   findLine-1,findLine+1,  findLine-1,findLine+1   };
		for (int i = 0; i < curType8.Length; i++) {
			int row = findRow8 [i];
			int line = findLine8 [i];
			if ( row >= 0 && row < rowLength && line < lineLength && line >= 0) {
				curType8[i]=map [row] [line];
				if (curType8 [i] == curType) {
					if (i<4 || curType8[i%2]!=-1 || curType8[i/2]!=-1) {
						//周围4个
						curArray.Add (new int[]{row,line});
						setRowAndLine (row, line);
						map [row] [line] -= areaOff;
					}else{
						curType8 [i] = -1;
					}
				}else{
					curType8 [i] = -1;
				}
			}
		}

		for (int i = 0; i < curType8.Length; i++) {
			if( curType8 [i] != -1){
				find (findRow8 [i], findLine8 [i], curType);
			}
		}
		return true;
	}

}
