/*
 * Finds routes for sprites across a tile map on one of four cell grids, chosen by a move type,
 * whose cells cover 1×1, 1×2, 2×2 or 2×4 map tiles. find builds the grid for the chosen move type
 * from the map's obstacles. With findType 0 it tries a search limited to a few bends, then a
 * greedy depth-first walk, then a local search toward a lower-distance nearby cell;
 * optimizationPath then merges waypoints. Results go into the shared ccPath/ccPathLen as row,line
 * pairs. spriteMoveing walks a sprite through them frame by frame after moveSpriteTo sets the
 * target, and the conversion methods map cells to pixel points and back.
 */
using UnityEngine;
namespace quavoza
{
	public class YXPath
	{
		/// <summary>
		/// Grid size per move type, indexed by the move type value; getLineAndRowTotal45 fills only
		/// the entry for the current type.
		/// </summary>
		public short[] rowTotal;
		public short[] linTotal;
		
		/// <summary>
		/// Tile map that supplies the map row and line counts, the tile size (clipWidth,
		/// clipHeight) and the obstacle test isBalkInRL.
		/// </summary>
		public YXEditMap nmap;
		/// <summary>
		/// Cell codes by [move type][row][line]: 0 free, 1 blocked, 2 the start cell, and larger
		/// values the step numbers written by the depth-first search or the distance scores written
		/// by nearFind.
		/// </summary>
		public sbyte[][][] mapData1;
		/// <summary>
		/// Selects the grid slot, the grid size and the formula used by every coordinate
		/// conversion; set by find and spriteMoveing, and temporarily by paintCorners.
		/// </summary>
		private int moveSpType; 
		/// <summary>
		/// Point count returned by the bend-limited search; 0 means it found no route.
		/// </summary>
		private int cornerType;

		/// <summary>
		/// Number of shorts used in balks, two per cell.
		/// </summary>
		private int balksLen;
		public const int YXPath_MAX_BALK_ = 20;
		/// <summary>
		/// Extra blocked cells as row,line pairs. spriteMoveing records them when a move fails,
		/// every find stamps them into the rebuilt grid as 1, and moveSpriteTo clears them. The
		/// 20-short cap holds 10 cells.
		/// </summary>
		private short[] balks = new short[YXPath_MAX_BALK_];

		
		
		/// <summary>
		/// Start and end of the current search; the search helpers read these fields rather than
		/// relying on their own parameters, so find sets them before calling any helper.
		/// </summary>
		private int lstart;
		private int rstart;
		private int lend;
		private int rend;
		
		/// <summary>
		/// Set when the depth-first search reaches the end or the bend-limited search succeeds;
		/// every pending recursive find call returns as soon as it is true.
		/// </summary>
		public bool havaFind;
		public short ccPathLen;
		/// <summary>
		/// Result route as row,line pairs, with ccPathLen counting shorts, so 200 entries hold at
		/// most 100 points; each search overwrites it.
		/// </summary>
		public short[] ccPath = new short[200];
		/// <summary>
		/// Pixel offset used by the 5PTO conversions; only getLineAndRowTotal45 computes it for
		/// that type, so 5PTO conversions depend on it having run for 5PTO first.
		/// </summary>
		private int startRow45;
		
		public YXScene scen;
		public MySprite ms;
	
		/// <summary>
		/// Takes the map and sprite manager from the scene; mapData1 stays null so that the first
		/// find allocates the grids.
		/// </summary>
		public YXPath(YXScene scen1){
			this.scen = scen1;
			this.nmap = scen.nmap;
			this.ms = scen.ms;
		
			this.mapData1 = null;
			cornerType = 0;
			balksLen = 0;
			
			moveSpType=0;//地表寻路
			rowTotal = new short[4];
			linTotal = new short[4];
			startRow45 = 0;
		}

		/// <summary>
		/// Sizes the grid of the current move type from the map size. R45 loses one line and L45
		/// one line and one row because their cells span adjacent tiles. For 5PTO the grid is a
		/// diamond lattice: the while loop counts lines, the two for loops count rows, and the
		/// second also counts startRow45. Example: an 8-line, 4-row map gives 3 lines, 3 rows and
		/// startRow45 = 1.
		/// </summary>
		void getLineAndRowTotal45(){
			if (moveSpType == YXConstants.MOVE_TYPE_NORMAL){
				rowTotal[ moveSpType ] 	= (short) nmap.mapTotalRow;
				linTotal[ moveSpType ]	= (short) nmap.mapTotalLine;
			}else if (moveSpType == YXConstants.MOVE_TYPE_R45){
				rowTotal[ moveSpType ] 	= (short) nmap.mapTotalRow;
				linTotal[ moveSpType ]	= (short) (nmap.mapTotalLine-1);
			}else if (moveSpType == YXConstants.MOVE_TYPE_L45){
				rowTotal[ moveSpType ] 	= (short) (nmap.mapTotalRow-1);
				linTotal[ moveSpType ]	= (short) (nmap.mapTotalLine-1);
			}else if (moveSpType == YXConstants.MOVE_TYPE_5PTO){
				startRow45 = 0;
				linTotal[ moveSpType ] 	= 0;
				rowTotal[ moveSpType ]	= 0;
				// Maps with fewer than 4 lines or 2 rows keep a 0×0 grid, so find rejects every
				// start and end.
				if ((nmap.mapTotalLine >= 4) && (nmap.mapTotalRow >= 2)){
					rowTotal[ moveSpType ] 	= 1;
					int e = 1;
					int l = 2;
					while((e < nmap.mapTotalRow) || (l <= (nmap.mapTotalLine - 2))){
						linTotal[moveSpType] ++;
						
						l += 2;
						e += (l > (nmap.mapTotalLine - 2) ? 2 : 1);
					}
					for (int i = 1; i < nmap.mapTotalRow - 2; i += 2){
						rowTotal[moveSpType] ++;
					}
					for (int j = 6; j <= nmap.mapTotalLine - 2; j += 4){
						rowTotal[moveSpType] ++;
						startRow45 ++;
					}
				}
			}
		}
		
		//析构方法 dispose
		public void dispose(){
			mapData1=null;
			rowTotal=null;
			linTotal=null;
		}

		/// <summary>
		/// Gives the direction constant from one cell to another, with rows growing toward DIR_DOWN
		/// and lines toward DIR_RIGHT, or -1 for the same cell. When both row and line differ,
		/// xie45 picks a diagonal constant; otherwise one axis is picked by quadrant, e.g. (0,0) to
		/// (2,3) gives DIR_RIGHT while (2,0) to (0,3) gives DIR_UP.
		/// </summary>
		public static int getDirection(short startRow, short startLine, short endRow, short endLine, bool xie45){
			int dirt = -1;
			if (((startRow == endRow) && (startLine == endLine))){
				dirt = -1;
			}else if (startRow == endRow){
				if (startLine < endLine){
					dirt = YXConstants.DIR_RIGHT;
				}else if (startLine > endLine){
					dirt = YXConstants.DIR_LEFT;
				}
			}else if (startLine == endLine){
				if (startRow < endRow){
					dirt = YXConstants.DIR_DOWN;
				}else if (startRow > endRow){
					dirt = YXConstants.DIR_UP;
				}
			}else if ((startRow < endRow) && (startLine < endLine)){
				dirt = xie45 ? YXConstants.DIR_DR : YXConstants.DIR_RIGHT;
			}else if ((startRow > endRow) && (startLine > endLine)){
				dirt = xie45 ? YXConstants.DIR_UL : YXConstants.DIR_LEFT;
			}else if ((startRow > endRow) && (startLine < endLine)){
				dirt = xie45 ? YXConstants.DIR_UR : YXConstants.DIR_UP;
			}else if ((startRow < endRow) && (startLine > endLine)){
				dirt = xie45 ? YXConstants.DIR_DL : YXConstants.DIR_DOWN;
			}
			return dirt;
		}

		/// <summary>
		/// Runs one full search from (sr,sl) to (er,el) in cells of moveSpType1 and leaves the
		/// route in ccPath/ccPathLen, or ccPathLen 0 when none exists. findType 0 tries the
		/// bend-limited search with at most cornersSize bends, then the depth-first search, then a
		/// fresh call with findType 3. Types 1 and 2 run only the bend-limited or the depth-first
		/// search, and 3 runs only nearFind with radius 4. The grid slot is rebuilt on each call,
		/// so marks from an earlier search do not carry over.
		/// </summary>
		public void find(int sr, int sl, int er, int el, int findType, int cornersSize, int moveSpType1){
			this.moveSpType = moveSpType1;
			startRow45 = 0;
			getLineAndRowTotal45();
			// Allocated only while mapData1 is null; all four slots take the row and line counts
			// of the move type current at that first call, and later calls reuse these arrays.
			if (this.mapData1 == null){
				this.mapData1 = new sbyte[4][][];
				for (int i = 0; i < 4; i++){
					this.mapData1[i] = new sbyte[(int) rowTotal[ moveSpType ]][];
					for (int j = 0; j < rowTotal[ moveSpType ]; j++){
						this.mapData1[i][j] = new sbyte[(int) linTotal[ moveSpType ]];
					}
				}
			}
			int relRow = 0;
			int relLin = 0;
			switch(moveSpType){
				case YXConstants.MOVE_TYPE_NORMAL:
					for (int e = 0; e < rowTotal[ moveSpType ]; e++){
						for (int f = 0; f < linTotal[ moveSpType ]; f++){
							mapData1[ moveSpType ][e][f] = (sbyte) (nmap.isBalkInRL(e, f, true, -9999, -9999) ? 1 : 0);
						}
					}
					break;
				// An R45 cell lies one row and one line before its normal-grid position, so it is
				// blocked when either tile (g,i) or (g,i+1) is an obstacle; tiles past the map
				// edge are skipped.
				case YXConstants.MOVE_TYPE_R45:
					int[] p1;
					int[] r1;
					for (int g = 0; g < rowTotal[ moveSpType ]; g++){
						for (int i = 0; i < linTotal[ moveSpType ]; i++){
							mapData1[ moveSpType ][g][i] = 0;
							relRow = rowToRow(g, i, moveSpType, YXConstants.MOVE_TYPE_NORMAL);
							relLin = lineToLine(g, i, moveSpType, YXConstants.MOVE_TYPE_NORMAL);
							p1 = new int[] {relRow - 1, relRow - 1};
							r1 = new int[] {relLin - 1, relLin};
							for (int m = 0; m < 2; m++) {
								if ((p1[m] >= nmap.mapTotalRow) || (r1[m] >= nmap.mapTotalLine)){
									continue;
								}
								if (nmap.isBalkInRL(p1[m], r1[m], true, -9999, -9999)){
									mapData1[ moveSpType ][g][i] = 1;
									break;
								}
							}
						}
					}
					break;
				// Same test over the 2×2 block of tiles from (o,p) to (o+1,p+1).
				case YXConstants.MOVE_TYPE_L45:
					for (int o = 0; o < rowTotal[ moveSpType ]; o++){
						for (int p = 0; p < linTotal[ moveSpType ]; p ++){
							mapData1[ moveSpType ][o][p] = 0;
							relRow = rowToRow(o, p, moveSpType, YXConstants.MOVE_TYPE_NORMAL);
							relLin = lineToLine(o, p, moveSpType, YXConstants.MOVE_TYPE_NORMAL);
							int[] p2 = new int[] {relRow - 1, relRow, relRow - 1, relRow};
							int[] r2 = new int[] {relLin - 1, relLin - 1, relLin, relLin};
							for (int t = 0; t < 4; t++) {
								if ((p2[t] >= nmap.mapTotalRow) || (r2[t] >= nmap.mapTotalLine)){
									continue;
								}
								if (nmap.isBalkInRL(p2[t], r2[t], true, -9999, -9999)){
									mapData1[ moveSpType ][o][p] = 1;
									break;
								}
							}
						}
					}
					break;
				case YXConstants.MOVE_TYPE_5PTO:
					bool isBalk = false;
					for (int v = 0; v < rowTotal[ moveSpType ]; v ++){
						for (int w = 0; w < linTotal[ moveSpType ]; w ++){
							mapData1[ moveSpType ][v][w] = 0;
							relRow = rowToRow(v, w, moveSpType, YXConstants.MOVE_TYPE_NORMAL);
							relLin = lineToLine(v, w, moveSpType, YXConstants.MOVE_TYPE_NORMAL);
							if ((relRow < 1) || (relRow >= nmap.mapTotalRow || relLin < 2) || (relLin >= nmap.mapTotalLine)){
								mapData1[ moveSpType ][v][w] = 1;
							}else{
								int[] p3 = new int[] {relLin - 2, relLin - 1, relLin, relLin + 1};
								int[] r3 = new int[] {relRow - 1, relRow};
								isBalk = false;
								for (int z = 0; z < 2; z++){
									for (int aa = 0; aa < 4; aa ++){
										if ((r3[z] >= nmap.mapTotalRow) || (p3[aa] >= nmap.mapTotalLine)){
											continue;
										}
										if (nmap.isBalkInRL(r3[z], p3[aa], true, -9999, -9999)){
											mapData1[ moveSpType ][v][w] = 1;
											isBalk = true;
											break;
										}
									}
									if (isBalk){
										break;
									}
								}
							}
						}
					}
					break;
			}
			// The previous result is cleared before the range check, so an out-of-range request
			// returns with an empty route.
			havaFind = false;
			cornerType = 0;
			ccPathLen = 0;
			if ((sl < 0) || (sl >= linTotal[ moveSpType ]) ||
			    (sr < 0) || (sr >= rowTotal[ moveSpType ]) ||
			    (el < 0) || (el >= linTotal[ moveSpType ]) ||
			    (er < 0) || (er >= rowTotal[ moveSpType ])){
				return;
			}
			// Cells an earlier move could not enter are stamped again, since the grid was just
			// rebuilt from the map alone.
			for (int ab = 0; ab < balksLen; ab += 2) {
				mapData1[ moveSpType ][balks[ab]][balks[ab + 1]] = 1;
			}
			lstart = sl;
			rstart = sr;
			lend = el;
			rend = er;
			// The start gets 2, the lowest mark, so getPath's walk toward lower marks ends on it,
			// and the depth-first search, which only enters cells holding 0, never re-enters it.
			mapData1[ moveSpType ][ rstart ][ lstart ] = 2;
			switch (findType) {
				case 0:
					getAcross(rstart, lstart, rend, lend, cornersSize);
					if (cornerType == 0) {
						// Depth-first marks begin at 3, one above the start's 2.
						find(rstart, lstart, 3);
						if (ccPathLen == 0) {
							// The recursive call rebuilds the grid, erasing the depth-first marks,
							// and runs nearFind instead.
							find(sr, sl, er, el, 3, cornersSize, moveSpType1);
						}
					}
					break;
				case 1:
					getAcross(rstart, lstart, rend, lend, cornersSize);
					break;
				case 2:
					find(rstart, lstart, 3);
					break;
				case 3:
					nearFind(rstart, lstart, rend, lend, 4);
					break;
			}
			// Runs after every search type; it returns at once for routes of fewer than two
			// points.
			optimizationPath();
		}
		
		public void paint(YXGraphics g){
		}
		
		public void run(){		
		}

		/// <summary>
		/// Debug drawing for the hero. It switches moveSpType to the hero's type for the call,
		/// draws the hero's footprint (for 5PTO also a diamond outline), then writes each
		/// waypoint's number at its pixel point. Labels count from the end of the array: with
		/// ccPathLen 6, the pairs at 0, 2 and 4 read 2, 1 and 0, matching the reversed order that
		/// spriteMoveing stores.
		/// </summary>
		public void paintCorners(YXGraphics g, short[] ccPath, int ccPathLen){
			int originalMoveSpType = moveSpType;
			// Only moveSpType is restored at the end; if startRow45 is recomputed here for 5PTO,
			// that value stays.
			moveSpType = ms.hero.moveSpType;
			getLineAndRowTotal45();
			if ((mapData1 != null) && (mapData1[ moveSpType ] != null)){
				g.setColor( 0xff00, 0xff );
				for (int rowIndex = 0; rowIndex < rowTotal[ moveSpType ]; rowIndex ++){
					for (int charIndex = 0; charIndex < linTotal[ moveSpType ]; charIndex ++){
						int relRow = rowToRow(rowIndex, charIndex, moveSpType, YXConstants.MOVE_TYPE_NORMAL);
						int relLin = lineToLine(rowIndex, charIndex, moveSpType, YXConstants.MOVE_TYPE_NORMAL);
						if ((moveSpType == YXConstants.MOVE_TYPE_5PTO) && (relRow < 1 || relRow >= nmap.mapTotalRow || relLin < 2 || relLin >= nmap.mapTotalLine)){
							continue;
						}
						int ctY = (nmap.clipHeight * relRow);
						int ctX = (nmap.clipWidth * relLin);
						if (mapData1[ moveSpType ][rowIndex][charIndex] == 1){
						}
					}
				}
			}
			int x = ms.hero.getX();
			int y = ms.hero.getY();
			// A USER_VALUE other than NOT_VA packs x in its high 16 bits and y in its low 16 bits,
			// and that point replaces the hero's position.
			if (ms.hero.sod.attribute[ YXSprite.USER_VALUE ] != BrewConstants.NOT_VA){
				x = ms.hero.sod.attribute[ YXSprite.USER_VALUE ] >> 16;
				y = (short) (ms.hero.sod.attribute[ YXSprite.USER_VALUE ]);
			}
			g.setColor( 0xff00, 0xff );
			if (moveSpType == YXConstants.MOVE_TYPE_NORMAL){
				g.drawRect((x - nmap.clipWidth2), (y - nmap.clipHeight), nmap.clipWidth, nmap.clipHeight, 0, false, true, false, (float) 0.0);
			}else if (moveSpType == YXConstants.MOVE_TYPE_R45){
				g.drawRect((x - nmap.clipWidth), (y - nmap.clipHeight), (nmap.clipWidth * 2), nmap.clipHeight, 0, false, true, false, (float) 0.0);
			}else if (moveSpType == YXConstants.MOVE_TYPE_L45){
				g.drawRect((x - nmap.clipWidth), (y - nmap.clipHeight), (nmap.clipWidth * 2), (nmap.clipHeight * 2), 0, false, true, false, (float) 0.0);
			}else if (moveSpType == YXConstants.MOVE_TYPE_5PTO){
				g.drawRect((x - (nmap.clipWidth * 2)), (y - nmap.clipHeight), (nmap.clipWidth * 4), (nmap.clipHeight * 2), 0, false, true, false, (float) 0.0);
				g.drawLine(x, (y - nmap.clipHeight), (x - (nmap.clipWidth * 2)), y, false, true, false);
				g.drawLine(x, (y - nmap.clipHeight), (x + (nmap.clipWidth * 2)), y, false, true, false);
				g.drawLine(x, (y + nmap.clipHeight), (x - (nmap.clipWidth * 2)), y, false, true, false);
				g.drawLine(x, (y + nmap.clipHeight), (x + (nmap.clipWidth * 2)), y, false, true, false);
			}
			g.setColor( 0xff00, 0xff );
			for (int im = 0; im < ccPathLen; im += 2){
				int ctX = lineTox(ccPath[im], ccPath[im + 1], -1);
				int ctY = rowToy(ccPath[im], ccPath[im + 1], -1);
				string a = (((ccPathLen - im) - 1) / 2) +string.Empty;
				g.drawString(a, ctX, ctY, 33, false, false);
			}
			moveSpType = originalMoveSpType;
		}
		/// <summary>
		/// Debug drawing of every grid cell above 1, writing its mark (start, step number or score)
		/// at the cell's pixel point.
		/// </summary>
		public void paintPath(YXGraphics g){
			if (mapData1 != null){
				g.setColor( 0xff0000, 0xff );
				for (int rowIndex = 0; rowIndex < rowTotal[ moveSpType ]; rowIndex ++){
					for (int charIndex = 0; charIndex < linTotal[ moveSpType ]; charIndex ++){
						if (mapData1[ moveSpType ][rowIndex][charIndex] > 1){
							int ctX = lineTox(rowIndex, charIndex, -1);
							int ctY = rowToy(rowIndex, charIndex, -1);
							string name = (int)mapData1[ moveSpType ][rowIndex][charIndex] +string.Empty;
							g.drawString(name, ctX, ctY, 33, false, false);
						}
					}
				}
			}	
		}

		/// <summary>
		/// Per-frame driver keyed on bs.sod.cfindState. -1 does nothing, 0 searches a route and
		/// starts the move, and 1 walks the stored waypoints; 2 and 3 do nothing. A stop flagged by
		/// moveStop and seen in state 0 or 1 clears the route and stands the sprite.
		/// </summary>
		public void spriteMoveing(BrewGameSprite bs, bool moveView, bool checkcolides){
			switch (bs.sod.cfindState) {
				case -1:
					break;
				case 0:
					// A result of 3 from moveTo leaves everything unchanged for this frame.
					int r = ms.moveTo(bs, moveView, checkcolides, -1, false, true, bs.moveSpType, true, bs.moveTodirection, 1);
					if (r == 3)
					{
						break;
					}
					else if (bs.sod.findPathState == YXConstants.SPRITE_MOVESTOP)
					{
						bs.sod.ccPathLen = 0;
						bs.sod.cfindState = -1;
						bs.state = YXConstants.SPRITE_STAND;
						break;
					}
					else
					{
						moveSpType = bs.moveSpType;
						getLineAndRowTotal45();
						// The sprite's pixel position (y first, then x) becomes a cell of its own
						// move type; the route is searched with findType 0 and at most 3 bends.
						short row1 = (short) yToRow(bs.getY(), bs.getX(), -1);
						short lin1 = (short) xToLine(bs.getY(), bs.getX(), -1);
						find(row1, lin1, bs.sod.ery, bs.sod.elx, 0, 3, bs.moveSpType);
						if (ccPathLen == 0)
						{
							bs.sod.cfindState = BrewConstants.Sprite_Find_NO_Way;
						}
						else
						{
							bs.sod.cfindState = BrewConstants.Sprite_Find_UP;
							bs.sod.ccPathLen = ccPathLen;
							// The route is copied reversed so that the next waypoint is always the
							// last pair and is popped from the end; route A,B,C is stored as
							// C,B,A.
							for (int k1 = 0; k1 < ccPathLen; k1 += 2){
								bs.sod.ccPath[(ccPathLen - k1) - 2] = ccPath[k1];
								bs.sod.ccPath[(ccPathLen - k1) - 1] = ccPath[k1 + 1];
							}
							// Only the four axis constants are used (xie45 false); -1 means the
							// sprite already stands on the first waypoint.
							bs.moveTodirection = YXPath.getDirection(row1, lin1, bs.sod.ccPath[bs.sod.ccPathLen - 2], bs.sod.ccPath[bs.sod.ccPathLen - 1], false);
							if (bs.moveTodirection == -1)
							{
								bs.sod.cfindState = BrewConstants.Sprite_Find_OK;
								bs.setActionToActionType(YXConstants.SPRITE_STAND, YXConstants.SPRITE_STAND_STAND, -1, false, true);
							}
							else
							{
								bs.setActionToActionType(YXConstants.SPRITE_MOVE, YXConstants.SPRITE_STAND_STAND, bs.moveTodirection, false, true);
								bs.sod.attributeBoolean[0] = true;
								ms.moveTo(bs, moveView, checkcolides, -1, false, true, bs.moveSpType, true, bs.moveTodirection, 1);
							}
						}
						break;
					}
				case 1:
					if(bs.sod.ccPathLen < 0)
					{
						break;
					}
					else
					{
						bs.sod.attributeBoolean[0] = true;
						int i = ms.moveTo(bs, moveView, checkcolides, -1, false, true, bs.moveSpType, true, bs.moveTodirection, 1);
						if ((i != 3) && (bs.sod.findPathState == YXConstants.SPRITE_MOVESTOP))
						{
							bs.sod.ccPathLen = 0;
							bs.sod.cfindState = -1;
							bs.state = YXConstants.SPRITE_STAND;
							break;
						}
						else
						{
							// On REACH_DEST a waypoint is popped only when the sprite's current
							// cell equals it. The next pair then sets the new direction; an empty
							// route sets cfindState 3, which later frames ignore.
							if (i == YXSprite.REACH_DEST)
							{
								short row2 = (short) yToRow(bs.getY(), bs.getX(), -1);
								short l1 = (short) xToLine(bs.getY(), bs.getX(), -1);
								if ((row2 == bs.sod.ccPath[bs.sod.ccPathLen - 2]) && (l1 == bs.sod.ccPath[bs.sod.ccPathLen - 1])){
									bs.sod.ccPathLen -= 2;
									if (bs.sod.ccPathLen > 0){
										bs.moveTodirection = getDirection(row2, l1, bs.sod.ccPath[bs.sod.ccPathLen - 2], bs.sod.ccPath[bs.sod.ccPathLen - 1], false);
										bs.setActionToActionType(YXConstants.SPRITE_MOVE, YXConstants.SPRITE_STAND_STAND, bs.moveTodirection, false, true);
									}else{
										bs.sod.cfindState = 3;
										bs.setActionToActionType(YXConstants.SPRITE_STAND, YXConstants.SPRITE_STAND_STAND, -1, false, true);
									}
								}
							}else if (i == 1){
								// A result of 1 from moveTo records the neighbouring cell in the
								// current facing direction as blocked, if it lies inside the grid
								// and fewer than 10 cells are stored, and sets cfindState 0 so the
								// next frame searches again around it.
								short row2 = (short) yToRow(bs.getY(), bs.getX(), -1);
								short l1 = (short) xToLine(bs.getY(), bs.getX(), -1);
								bool isAdd = false;
								if (bs.direction == YXConstants.DIR_LEFT){
									if (l1 > 0){
										l1 --;
										isAdd = true;
									}
								}else if (bs.direction == YXConstants.DIR_RIGHT){
									if (l1 < (linTotal[ moveSpType ] - 1)){
										l1 ++;
										isAdd = true;
									}
								}else if (bs.direction == YXConstants.DIR_UP){
									if (row2 > 0){
										row2 --;
										isAdd = true;
									}
								}else if (bs.direction == YXConstants.DIR_DOWN){
									if (row2 < (rowTotal[ moveSpType ] - 1)){
										row2 ++;
										isAdd = true;
									}
								}
								if (isAdd && (balksLen < YXPath_MAX_BALK_)) {
									balks[balksLen] = row2;
									balks[balksLen + 1] = l1;
									balksLen += 2;
								}
								bs.sod.cfindState = 0;
								// Restores the state that moveSpriteTo requested.
								bs.state = bs.sod.findPathState;
							}
							break;
						}
					}
				case 2:
					break;
				case 3:
					break;
			}
		}

		/// <summary>
		/// Starts a move. It stores the target cell and the requested state in both bs.state and
		/// findPathState, sets cfindState 0 so the next spriteMoveing searches, and forgets cells
		/// blocked during earlier moves.
		/// </summary>
		public void moveSpriteTo(BrewGameSprite bs, int ery, int elx, int state){
			bs.sod.cfindState = 0;
			bs.sod.ery = (short)ery;
			bs.sod.elx = (short)elx;
			bs.state = state;
			bs.sod.findPathState = (sbyte)state;
			balksLen = 0;
		}

		/// <summary>
		/// Only flags the sprite; spriteMoveing ends the move on its next call in state 0 or 1,
		/// unless moveTo returns 3 there.
		/// </summary>
		public void moveStop(BrewGameSprite bs){
			bs.sod.findPathState = YXConstants.SPRITE_MOVESTOP;
		}
		
		/// <summary>
		/// Local search toward the end. It scores each free cell in a square of radius maxarea
		/// around the start, clamped to the grid, with 2 plus its Manhattan distance to the end. It
		/// then follows strictly falling scores to the lowest reachable dead end and builds the
		/// route to it, using the start and end fields set by find. Example: start (5,5), end
		/// (5,9), maxarea 4: the start scores 6 and free cell (5,8) scores 3.
		/// </summary>
		public void nearFind(int sry, int slx, int ery, int elx, int maxarea){
			int b1 = lstart - maxarea;
			if (b1 < 0){
				b1 = 0;
			}
			int d1 = lstart + maxarea;
			if (d1 > (linTotal[ moveSpType ] - 1)){
				d1 = linTotal[ moveSpType ] - 1;
			}
			int f1 = rstart - maxarea;
			if (f1 < 0){
				f1 = 0;
			}
			int i2 = rstart + maxarea;
			if (i2 > (rowTotal[ moveSpType ] - 1)){
				i2 = rowTotal[ moveSpType ] - 1;
			}
			for (int o2 = b1; o2 <= d1; o2 ++){
				for (int p2 = f1; p2 <= i2; p2 ++){
					if (mapData1[ moveSpType ][p2][o2] == 0){
						// Blocked cells keep 1 and are never stepped on, because both walks
						// require values of at least 2.
						mapData1[ moveSpType ][p2][o2] = (sbyte)(2 + YXMath.abs(p2 - rend) + YXMath.abs(o2 - lend));
					}
				}
			} 
			// The start is rescored too, replacing its mark 2, so the walk descends from its real
			// distance.
			mapData1[ moveSpType ][rstart][lstart] = (sbyte)(2 + YXMath.abs(rstart - rend) + YXMath.abs(lstart - lend));
			// One-element array used as an out-parameter; 9999 is above any score.
			int[] g2 = new int[] {9999};
			getNearMinIndex(rstart, lstart, mapData1[ moveSpType ][rstart][lstart], g2);
			// setNearFindPath appends cells while its recursion unwinds, so ccPath comes out
			// target-first and is reversed below.
			setNearFindPath(rstart, lstart, mapData1[ moveSpType ][rstart][lstart], g2[0]);
			if (ccPathLen > 2){
				// Swaps pair j3 with its mirror pair; for 8 shorts, j3 0 and 2 swap pairs 0↔6 and
				// 2↔4, and 2 or fewer shorts need no swap.
				for (int j3 = 0; j3 < (ccPathLen / 2); j3 += 2){
					short n2 = ccPath[j3];
					short q2 = ccPath[j3 + 1];
					ccPath[j3] = ccPath[(ccPathLen - 2) - j3];
					ccPath[j3 + 1] = ccPath[(ccPathLen - 1) - j3];
					ccPath[(ccPathLen - 2) - j3] = n2;
					ccPath[(ccPathLen - 1) - j3] = q2;
				}
			}
		}

		/// <summary>
		/// Depth-first over neighbours whose score is at least 2 and lower than the current one. At
		/// a cell with no such neighbour it lowers minindex[0] to that cell's score, so minindex
		/// ends as the lowest score reachable by strictly falling steps.
		/// </summary>
		public void getNearMinIndex(int sry, int slx, int index, int[] minindex){
			bool a = false;
			if ((slx - 1 > 0) && (mapData1[ moveSpType ][sry][slx - 1] >= 2) && (mapData1[ moveSpType ][sry][slx - 1] < index)){
				a = true;
				getNearMinIndex(sry, slx - 1, mapData1[ moveSpType ][sry][slx - 1], minindex);
			}
			if ((slx + 1 < linTotal[ moveSpType ]) && (mapData1[ moveSpType ][sry][slx + 1] >= 2) && (mapData1[ moveSpType ][sry][slx + 1] < index)){
				a = true;
				getNearMinIndex(sry, slx + 1, mapData1[ moveSpType ][sry][slx + 1], minindex);
			}
			if ((sry - 1 > 0) && (mapData1[ moveSpType ][sry - 1][slx] >= 2) && (mapData1[ moveSpType ][sry - 1][slx] < index)){
				a = true;
				getNearMinIndex(sry - 1, slx, mapData1[ moveSpType ][sry - 1][slx], minindex);
			}
			if ((sry + 1 < rowTotal[ moveSpType ]) && (mapData1[ moveSpType ][sry + 1][slx] >= 2) && (mapData1[ moveSpType ][sry + 1][slx] < index)){
				a = true;
				getNearMinIndex(sry + 1, slx, mapData1[ moveSpType ][sry + 1][slx], minindex);
			}
			if (!a && minindex[0] > index){
				minindex[0] = index;
			}
		}

		/// <summary>
		/// Repeats the same falling walk, trying left, right, up and down in turn. It returns true
		/// once it stands on a dead end whose score equals minindex; each caller on that chain then
		/// appends the neighbour it stepped into. This lists the route from that dead end back
		/// toward the start, without the start itself.
		/// </summary>
		public bool setNearFindPath(int sry, int slx, int index, int minindex){
			bool flag = false;
			if ((slx - 1 > 0) && (mapData1[ moveSpType ][sry][slx - 1] >= 2) && (mapData1[ moveSpType ][sry][slx - 1] < index)){
				flag = true;
				if (setNearFindPath(sry, slx - 1, mapData1[ moveSpType ][sry][slx - 1], minindex)){
					ccPath[ccPathLen] = (short)sry;
					ccPath[ccPathLen + 1] = (short)(slx - 1);
					ccPathLen += 2;
					return true;
				}
			}
			if ((slx + 1 < linTotal[ moveSpType ]) && (mapData1[ moveSpType ][sry][slx + 1] >= 2) && (mapData1[ moveSpType ][sry][slx + 1] < index)){
				flag = true;
				if (setNearFindPath(sry, slx + 1, mapData1[ moveSpType ][sry][slx + 1], minindex)){
					ccPath[ccPathLen] = (short)sry;
					ccPath[ccPathLen + 1] = (short)(slx + 1);
					ccPathLen += 2;
					return true;
				}
			}
			if ((sry - 1 > 0) && (mapData1[ moveSpType ][sry - 1][slx] >= 2) && (mapData1[ moveSpType ][sry - 1][slx] < index)){
				flag = true;
				if (setNearFindPath(sry - 1, slx, mapData1[ moveSpType ][sry - 1][slx], minindex)){
					ccPath[ccPathLen] = (short)(sry - 1);
					ccPath[ccPathLen + 1] = (short)slx;
					ccPathLen += 2;
					return true;
				}
			}
			if ((sry + 1 < rowTotal[ moveSpType ]) && (mapData1[ moveSpType ][sry + 1][slx] >= 2) && (mapData1[ moveSpType ][sry + 1][slx] < index)) {
				flag = true;
				if (setNearFindPath(sry + 1, slx, mapData1[ moveSpType ][sry + 1][slx], minindex)){
					ccPath[ccPathLen] = (short)(sry + 1);
					ccPath[ccPathLen + 1] = (short)slx;
					ccPathLen += 2;
					return true;
				}
			}
			if ((!flag) && (index == minindex)){
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Shortens a route by jumping from each kept point to the farthest later point that
		/// canAcross1 reaches straight or with one bend, adding the bend as a point. The first
		/// point is replaced by the start cell, which is dropped again once a jump from it
		/// succeeds. Example: start (0,0) with route (0,2),(2,2), where tiles (1,0), (2,0) and
		/// (2,1) are free, becomes (2,0),(2,2).
		/// </summary>
		public void optimizationPath(){
			// Fewer than 3 shorts means at most one point, so there is nothing to merge.
			if (ccPathLen < 3){
				return;
			}
			short[] a = new short[200];
			int b = 0;
			short[] c = new short[4];
			for (int j = 0; j < ccPathLen; j += 2){
				if (j == 0){
					a[b] = (short) rstart;
					a[b + 1] = (short) lstart;
				}else{
					a[b] = ccPath[j];
					a[b + 1] = ccPath[j + 1];
				}
				b += 2;
				int[] l = new int[] {0};
				for (int k = ccPathLen - 2; k > j; k -= 2){
					l[0] = 0;
					// l[0] becomes 2 only for a one-bend link, and then c[0],c[1] hold the bend.
					if (canAcross1(a[b - 2], a[b - 1], ccPath[k], ccPath[k + 1], c, l, null) != 0){
						if (j == 0){
							b -= 2;
						}
						// Setting j to k-2 makes the loop's j += 2 resume at point k, skipping
						// every point in between.
						j = k - 2;
						if (l[0] == 2) {
							a[b] = c[0];
							a[b + 1] = c[1];
							b += 2;
						}
						break;
					}
				}
			}
			ccPathLen = (short) b;
			for (int m = 0; m < ccPathLen; m ++){
				ccPath[m] = a[m];
			}
		}

		/// <summary>
		/// Greedy depth-first search. From each cell it passes the four neighbours' Manhattan
		/// distances to the end through MathC.sort and tries them in the resulting order of dfs1.
		/// It writes index into each free neighbour it enters and recurses with index+1. Reaching
		/// the end sets havaFind and builds ccPath through getPath; callers read havaFind and
		/// ccPathLen rather than the return value.
		/// </summary>
		public bool find(int sry, int slx, int index){
			if (havaFind){
				return true;
			}
			if ((sry == rend) && (slx == lend)){
				havaFind = true;
				short[] pathx = new short[100];
				short[] pathy = new short[100];
				int index1 = 0;
				getPath(rend, lend, index1, pathx, pathy);
				return true;
			}
			if ((sry < 0) || (sry >= rowTotal[ moveSpType ]) || (slx < 0) || (slx >= linTotal[ moveSpType ])){
				return false;
			}
			int[] numArray = new int[4];
			numArray[0] = YXMath.abs(sry - rend) + YXMath.abs((slx - 1) - lend);
			numArray[1] = YXMath.abs(sry - rend) + YXMath.abs((slx + 1) - lend);
			numArray[2] = YXMath.abs((sry - 1) - rend) + YXMath.abs(slx - lend);
			numArray[3] = YXMath.abs((sry + 1) - rend) + YXMath.abs(slx - lend);
			// dfs1 and dsFrom refer to the same arrays as dfs and numArray; direction 0 is left, 1
			// right, 2 up and 3 down, matching dr and dl below.
			int[] dfs = new int[] {0, 1, 2, 3};
			int[] dfs1 = dfs;
			int[] dsFrom = numArray;
			
			MathC.sort(dfs1, dsFrom, 4, true);
			int[] dr = new int[] {sry, sry, sry - 1, sry + 1};
			int[] dl = new int[] {slx - 1, slx + 1, slx, slx};
			for (int q2 = 0; q2 < 4; q2 ++){
				int i3 = dfs1[q2];
				// Only cells holding 0 are entered, so each cell is visited at most once per
				// search and the walk never crosses blocked cells, the start or earlier marks.
				if ((dr[i3] >= 0) && (dl[i3] >= 0) && (dr[i3] < rowTotal[ moveSpType ]) && (dl[i3] < linTotal[ moveSpType ]) && (mapData1[ moveSpType ][ dr[i3] ][ dl[i3] ] == 0)){
					mapData1[ moveSpType ][ dr[i3] ][ dl[i3] ] = (sbyte)index;
					find(dr[i3], dl[i3], index + 1);
					if (havaFind){
						break;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Walks back from the end to the start, stepping each time to the neighbour with the
		/// smallest mark of at least 2 (ties go to the later of left, right, up, down), and records
		/// cells in cpathX/cpathY. A walk longer than 100 cells, or one that finds no marked
		/// neighbour, stops without building ccPath, leaving ccPathLen 0.
		/// </summary>
		public void getPath(int ery, int elx, int index, short[] cpathX, short[] cpathY){
			if ((ery < 0) || (ery >= rowTotal[moveSpType]) || (elx < 0) || (elx >= linTotal[moveSpType])){
				return;
			}
			if (index >= 100){
				return;
			}
			cpathX[index] = (short) elx;
			cpathY[index] = (short) ery;
			// At the start cell the recorded cells are reversed into start-to-end order and
			// compressed into ccPath, keeping the last cell of each straight run.
			if (ery == this.rstart && elx == this.lstart){
				int index3 = index;
				for (int j1 = 0; j1 <= (index3 / 2); j1++){
					int i2 = (int) cpathX[j1];
					int k2 = (int) cpathY[j1];
					cpathX[j1] = cpathX[index3 - j1];
					cpathY[j1] = cpathY[index3 - j1];
					cpathX[index3 - j1] = (short) i2;
					cpathY[index3 - j1] = (short) k2;
				}
				this.ccPathLen = 0;
				int l2 = 0;
				int m2 = 0;
				int i4 = 0;
				// i4 holds the current run direction: 1 along a row, 2 along a line, 0 none. A
				// cell continuing the run overwrites the stored pair, and a turn advances m2 to a
				// new pair. Example: (0,0),(0,1),(0,2),(1,2),(2,2) becomes (0,2),(2,2); the start
				// is overwritten by the end of the first run.
				while (l2 <= index3){
					if (l2 > 0){
						if (cpathY[l2] == this.ccPath[m2]){
							if (i4 == 2){
								m2 += 2;
								i4 = 1;
							}else{
								this.ccPath[m2] = cpathY[l2];
								this.ccPath[m2 + 1] = cpathX[l2];
								i4 = 1;
								l2 ++;
								continue;
							}
						}else if (cpathX[l2] == this.ccPath[m2 + 1]){
							if (i4 == 1){
								m2 += 2;
								i4 = 2;
							}else{
								this.ccPath[m2] = cpathY[l2];
								this.ccPath[m2 + 1] = cpathX[l2];
								i4 = 2;
								l2 ++;
								continue;
							}
						}else{
							m2 += 2;
							i4 = 0;
						}
					}
					this.ccPath[m2] = cpathY[l2];
					this.ccPath[m2 + 1] = cpathX[l2];
					l2 ++;
					this.ccPathLen += 2;
				}
				return;
			}
			// Neighbours off the grid stay 0 and, like blocked cells, fail the test for at least
			// 2.
			sbyte[] numArray = new sbyte[4];
			int index1 = -1;
			int num1 = 99999;
			if (elx - 1 >= 0){
				numArray[0] = this.mapData1[ moveSpType ][ery][elx - 1];
			}
			if (elx + 1 < this.linTotal[ moveSpType ]){
				numArray[1] = this.mapData1[ moveSpType ][ery][elx + 1];
			}
			if (ery - 1 >= 0){
				numArray[2] = this.mapData1[ moveSpType ][ery - 1][elx];
			}
			if (ery + 1 < this.rowTotal[ moveSpType ]){
				numArray[3] = this.mapData1[ moveSpType ][ery + 1][elx];
			}
			for (int j2 = 0; j2 < 4; j2 ++){
				if ((int) numArray[j2] < 2){
					continue;
				}
				if ((int) numArray[j2] <= num1){
					num1 = (int) numArray[j2];
					index1 = j2;
				}
			}
			switch(index1){
				case 0:
					this.getPath(ery, elx - 1, index + 1, cpathX, cpathY);
					break;
				case 1:
					this.getPath(ery, elx + 1, index + 1, cpathX, cpathY);
					break;
				case 2:
					this.getPath(ery - 1, elx, index + 1, cpathX, cpathY);
					break;
				case 3:
					this.getPath(ery + 1, elx, index + 1, cpathX, cpathY);
					break;
			}
		}
		
		/// <summary>
		/// Runs the bend-limited search from the stored start to the stored end, writing straight
		/// into ccPath; the returned point count doubled is the route length in shorts.
		/// </summary>
		public void getAcross(int sry, int slx, int ery, int elx, int cornersSize){
			int[] cindex = new int[] {0};
			cornerType = getAcross(rstart, lstart, rend, lend, ccPath, cindex, cornersSize);
			if (cornerType == 0)
			{
				ccPathLen = 0;
				havaFind = false;
			}
			else
			{
				ccPathLen = (short) (cornerType * 2);
				havaFind = true;
			}
		}

		/// <summary>
		/// Tests whether two cells share a row or line with no cell of value 1 between them, ends
		/// included; other values count as passable. On success it writes the end cell at
		/// node1[cindex[0]] (or the start, when both cells match) and returns 1. Pairs differing in
		/// both row and line return 0. A null mapdata means the current move type's grid.
		/// </summary>
		public int canAcross0(int sry, int slx, int ery, int elx, short[] node1, int[] cindex, sbyte[][] mapdata){
			if ((sry == ery) && (slx == elx)){
				if (node1 != null){
					node1[cindex[0]] = (short) sry;
					node1[cindex[0] + 1] = (short) slx;
				}
				return 1;
			}
			if (mapdata == null){
				mapdata = this.mapData1[ moveSpType ];
			}
			if (sry == ery){
				int min = YXMath.min(slx, elx);
				int max = YXMath.max(slx, elx);
				for (int slw = min; slw <= max; slw ++){
					if (mapdata[sry][slw] == 1){
						return 0;
					}
				}
			}else if (slx == elx){
				int miny = YXMath.min(sry, ery);
				int maxy = YXMath.max(sry, ery);
				for (int ri = miny; ri <= maxy; ri ++){
					if (mapdata[ri][slx] == 1){
						return 0;
					}
				}
			}else{
				return 0;
			}
			if (node1 != null){
				node1[cindex[0]] = (short) ery;
				node1[cindex[0] + 1] = (short) elx;
			}
			return 1;
		}
		
		/// <summary>
		/// Allows one bend, trying corner (ery,slx) first, then (sry,elx). When both legs are clear
		/// it writes the corner, advances cindex[0] by 2, writes the end cell and returns 2. A
		/// failed corner may already have written node1 at cindex[0], but cindex[0] moves only on
		/// success.
		/// </summary>
		public int canAcross1(int sry, int slx, int ery, int elx, short[] node1, int[] cindex, sbyte[][] mapdata){
			if ((sry == ery) || (slx == elx)){
				return canAcross0(sry, slx, ery, elx, node1, cindex, mapdata);
			}
			int[] lin = new int[] {slx, elx};
			int[] row = new int[] {ery, sry};
			for (int i = 0; i < 2; i ++){
				bool b1 = canAcross0(sry, slx, row[i], lin[i], node1, cindex, mapdata) != 0;
				bool b2 = canAcross0(ery, elx, row[i], lin[i], node1, cindex, mapdata) != 0;
				if (b1 && b2) {
					cindex[0] += 2;
					if (node1 != null){
						node1[cindex[0]] = (short) ery;
						node1[cindex[0] + 1] = (short) elx;
					}
					return 2;
				}
			}
			return 0;
		}

		/// <summary>
		/// Allows a second bend. It walks out from the start left then up, then right then down,
		/// stopping at a blocked cell or the edge, and takes each cell whose canAcross1 link to the
		/// end works as the first turn. The walk uses grid sizes for a null mapdata and map sizes
		/// otherwise. The inner call writes from the end's side (corner at 0, turn at 2), so the
		/// swap below puts the turn first before the end cell goes at 4, returning 3 points.
		/// </summary>
		public int canAcross2(int sry, int slx, int ery, int elx, short[] node1, int[] cindex, sbyte[][] mapdata){
			int result = 0;
			if ((sry == ery) && (slx == elx)){
				if (node1 != null){
					node1[cindex[0]] = (short) ery;
					node1[cindex[0] + 1] = (short) elx;
				}
				return 1;
			}
			if ((result = canAcross1(sry, slx, ery, elx, node1, cindex, mapdata)) != 0){
				return result;
			}
			int lineCount = 0;
			int rowCount = 0;
			if (mapdata == null){
				mapdata = this.mapData1[ moveSpType ];
				lineCount = this.linTotal[ moveSpType ];
				rowCount = this.rowTotal[ moveSpType ];
			}else{
				lineCount = nmap.mapTotalLine;
				rowCount = nmap.mapTotalRow;
			}
			int[] dn = new int[] {-1, 1};
			for (int d = 0; d < 2; d ++){
				int slw = slx + dn[d];
				while ((slw > 0) && (slw < lineCount)){
					if (mapdata[sry][slw] == 1){
						break;
					}
					if ((result = canAcross1(ery, elx, sry, slw, node1, cindex, mapdata)) != 0){
						cindex[0] += 2;
						for (int k2 = 0; k2 < cindex[0] / 2; k2 += 2){
							int i = (int) node1[k2];
							int j = (int) node1[k2 + 1];
							if (node1 != null){
								node1[k2] = node1[(cindex[0] - k2) - 2];
								node1[k2 + 1] = node1[(cindex[0] - k2) - 1];
								node1[(cindex[0] - k2) - 2] = (short) i;
								node1[(cindex[0] - k2) - 1] = (short) j;
							}
						}
						if (node1 != null){
							node1[cindex[0]] = (short) ery;
							node1[cindex[0] + 1] = (short) elx;
						}
						return cindex[0] / 2 + 1;
					}
					slw += dn[d];
				}
				int l2 = sry + dn[d];
				while ((l2 > 0) && (l2 < rowCount)){
					if (mapdata[l2][slx] == 1){
						break;
					}					
					if ((result = canAcross1(ery, elx, l2, slx, node1, cindex, mapdata)) != 0){
						cindex[0] += 2;
						for (int i3 = 0; i3 < (cindex[0] / 2); i3 += 2) {
							int k1 = (int) node1[i3];
							int l1 = (int) node1[i3 + 1];
							if (node1 != null){
								node1[i3] = node1[(cindex[0] - i3) - 2];
								node1[i3 + 1] = node1[(cindex[0] - i3) - 1];
								node1[(cindex[0] - i3) - 2] = (short) k1;
								node1[(cindex[0] - i3) - 1] = (short) l1;
							}
						}
						if (node1 != null){
							node1[cindex[0]] = (short) ery;
							node1[cindex[0] + 1] = (short) elx;
						}
						return cindex[0] / 2 + 1;
					}
					l2 += dn[d];
				}
			}
			return 0;
		}

		/// <summary>
		/// Extends the search to any bend limit by recursion: limits 0, 1 and 2 go straight to
		/// canAcross0/1/2. Higher limits try one bend, then each cell along the start's row and
		/// line as a first turn, linked to the end by a search one bend shorter. Points run from
		/// the first turn to the end, without the start. The result is their count, and cindex[0]
		/// then indexes the last pair.
		/// </summary>
		public int getAcross(int sry, int slx, int ery, int elx, short[] node1, int[] cindex, int cornerSzie){
			if (cornerSzie == 0){
				return canAcross0(sry, slx, ery, elx, node1, cindex, null);
			}else if (cornerSzie == 1){
				return canAcross1(sry, slx, ery, elx, node1, cindex, null);
			}else if (cornerSzie == 2){
				return canAcross2(sry, slx, ery, elx, node1, cindex, null);
			}
			int result = 0;
			if ((sry == ery) && (slx == elx)){
				if (node1 != null){
					node1[cindex[0]] = (short) ery;
					node1[cindex[0] + 1] = (short) elx;
				}
				return 1;
			}
			if ((result = canAcross1(sry, slx, ery, elx, node1, cindex, null)) != 0){
				return result;
			}
			int[] dn = new int[] {-1, 1};
			for (int d = 0; d < 2; d ++){
				int slw = slx + dn[d];
				while ((slw > 0) && (slw < linTotal[ moveSpType ])){
					if (mapData1[ moveSpType ][sry][slw] == 1){
						break;
					}
					// The recursive call runs from the end to the candidate, so its points arrive
					// reversed and are flipped in place below.
					if ((result = getAcross(ery, elx, sry, slw, node1, cindex, cornerSzie - 1)) != 0){
						cindex[0] += 2;
						// With n points the last pair is at 2(n-1); after cindex[0] += 2 the loop
						// swaps pairs k2 and 2n-2-k2 for k2 below n, reversing all n pairs, e.g.
						// for n 3 it swaps 0↔4.
						for (int k2 = 0; k2 < cindex[0] / 2; k2 += 2){
							int i = (int) node1[k2];
							int j = (int) node1[k2 + 1];
							if (node1 != null){
								node1[k2] = node1[(cindex[0] - k2) - 2];
								node1[k2 + 1] = node1[(cindex[0] - k2) - 1];
								node1[(cindex[0] - k2) - 2] = (short) i;
								node1[(cindex[0] - k2) - 1] = (short) j;
							}
						}
						if (node1 != null){
							node1[cindex[0]] = (short) ery;
							node1[cindex[0] + 1] = (short) elx;
						}
						return cindex[0] / 2 + 1;
					}
					slw += dn[d];
				}
				int l1 = sry + dn[d];
				while ((l1 > 0) && (l1 < rowTotal[ moveSpType ])){
					if (mapData1[ moveSpType ][l1][slx] == 1){
						break;
					}
					if ((result = getAcross(ery, elx, l1, slx, node1, cindex, cornerSzie - 1)) != 0){
						cindex[0] += 2;
						for (int i3 = 0; i3 < (cindex[0] / 2); i3 += 2) {
							int k1 = (int) node1[i3];
							int l = (int) node1[i3 + 1];
							if (node1 != null){
								node1[i3] = node1[(cindex[0] - i3) - 2];
								node1[i3 + 1] = node1[(cindex[0] - i3) - 1];
								node1[(cindex[0] - i3) - 2] = (short) k1;
								node1[(cindex[0] - i3) - 1] = (short) l;
							}
						}
						if (node1 != null){
							node1[cindex[0]] = (short) ery;
							node1[cindex[0] + 1] = (short) elx;
						}
						return cindex[0] / 2 + 1;
					}
					l1 += dn[d];
				}
			}
			return 0;
		}

		/// <summary>
		/// Pixel x of a grid cell; -1 selects the current move type. NORMAL uses line × clipWidth
		/// plus clipWidth2, and the 45 types use (line+1) × clipWidth, the boundary between the
		/// cell's two tiles. In 5PTO each line step moves 2 × clipWidth right and each row step 2 ×
		/// clipWidth left, from an origin shifted by startRow45.
		/// </summary>
		public int lineTox(int row, int line, int moveSpType1){
			if (moveSpType1 == -1){
				moveSpType1 = moveSpType;
			}
			switch(moveSpType1){
				case YXConstants.MOVE_TYPE_NORMAL:
					return (line * nmap.clipWidth) + nmap.clipWidth2;
				case YXConstants.MOVE_TYPE_R45:
				case YXConstants.MOVE_TYPE_L45:
					return (line + 1) * nmap.clipWidth;
				case YXConstants.MOVE_TYPE_5PTO:
					int c = ((nmap.clipWidth * 2) * (startRow45 + 1));
					c += ((nmap.clipWidth * 2) * (line - row));
					return c;
			}
			return 0;
		}
		
		/// <summary>
		/// Pixel y of a grid cell: (row+1) × clipHeight for NORMAL and the 45 types. In 5PTO each
		/// row or line step moves clipHeight down from clipHeight × (1 − startRow45).
		/// </summary>
		public int rowToy(int row, int line, int moveSpType1){
			if (moveSpType1 == -1){
				moveSpType1 = moveSpType;
			}
			switch(moveSpType1){
				case YXConstants.MOVE_TYPE_NORMAL:
					return (row * nmap.clipHeight) + nmap.clipHeight;
				case YXConstants.MOVE_TYPE_R45:
				case YXConstants.MOVE_TYPE_L45:
					return (row + 1) * nmap.clipHeight;
				case YXConstants.MOVE_TYPE_5PTO:
					int c = nmap.clipHeight * (1 - startRow45);
					int g = c + (nmap.clipHeight * (line + row));
					return g;
			}
			return 0;
		}
		
		/// <summary>
		/// Inverse of lineTox/rowToy, taking y before x. For 5PTO it solves x = c1 + 2w(line−row),
		/// y = c2 + h(line+row) for line; with 16-pixel tiles and startRow45 1, pixel (96,48) gives
		/// (2·48 + 32) / 64 = 2. Integer division truncates toward zero.
		/// </summary>
		public int xToLine(int y, int x, int moveSpType1){
			if (moveSpType1 == -1){
				moveSpType1 = moveSpType;
			}
			switch(moveSpType1){
				case YXConstants.MOVE_TYPE_NORMAL:
					return (x - nmap.clipWidth2) / nmap.clipWidth;
				case YXConstants.MOVE_TYPE_R45:
				case YXConstants.MOVE_TYPE_L45:
					return (x / nmap.clipWidth) - 1;
				case YXConstants.MOVE_TYPE_5PTO:
					long ct1 = nmap.clipWidth * 2 * (startRow45 + 1);
					long ct2 =  nmap.clipHeight * (1 - startRow45);
					long ct3 = 0;
					if (nmap.clipHeight == nmap.clipWidth){
						ct3 = ((y - ct2) * 2 + (x - ct1)) / (nmap.clipWidth * 4);
					}else{
						ct3 = (((y - ct2) / nmap.clipHeight) + ((x - ct1) / (nmap.clipWidth * 2))) / 2;
					}
					return (int) ct3;
			}
			return 0;
		}
		
		/// <summary>
		/// Row counterpart of xToLine; the same pixel (96,48) gives (2·48 − 32) / 64 = 1.
		/// </summary>
		public int yToRow(int y, int x, int moveSpType1){
			if (moveSpType1 == -1){
				moveSpType1 = moveSpType;
			}
			switch(moveSpType1){
				case YXConstants.MOVE_TYPE_NORMAL:
					return (y - nmap.clipHeight) / nmap.clipHeight;
				case YXConstants.MOVE_TYPE_R45:
				case YXConstants.MOVE_TYPE_L45:
					return (y / nmap.clipHeight) - 1;
				case YXConstants.MOVE_TYPE_5PTO:
					long ct1 = (nmap.clipWidth * 2) * (startRow45 + 1);
					long ct2 = nmap.clipHeight * (1 - startRow45);
					long ct3 = 0;
					if (nmap.clipWidth == nmap.clipHeight){
						ct3 = ((y - ct2) * 2 - (x - ct1)) / (nmap.clipWidth * 4);
					}else{
						ct3 = (((y - ct2) / nmap.clipHeight) - ((x - ct1) / (nmap.clipWidth * 2))) / 2;
					}
					return (int) ct3;
			}
			return 0;
		}
		
		/// <summary>
		/// Converts a row between grids: NORMAL and the 45 types differ by one, and other pairs go
		/// through the pixel point. For 5PTO to NORMAL it divides pixel y by clipHeight instead of
		/// using yToRow, which would subtract one clipHeight; 5PTO cell (1,2) at y 48 with 16-pixel
		/// tiles is NORMAL row 3.
		/// </summary>
		public int rowToRow(int row, int line, int srcMoveSpType, int desMoveSpType){
			if (srcMoveSpType == desMoveSpType){
				return row;
			}
			if (srcMoveSpType == YXConstants.MOVE_TYPE_NORMAL){
				switch(desMoveSpType){
					case YXConstants.MOVE_TYPE_R45:
					case YXConstants.MOVE_TYPE_L45:
						return row - 1;
				}
			}
			if (desMoveSpType == YXConstants.MOVE_TYPE_NORMAL){
				switch(srcMoveSpType){
					case YXConstants.MOVE_TYPE_R45:
					case YXConstants.MOVE_TYPE_L45:
						return row + 1;
				}
			}
			int y1 = rowToy(row, line, srcMoveSpType);
			int x1 = lineTox(row, line, srcMoveSpType);
			int result = 0;
			if((srcMoveSpType == YXConstants.MOVE_TYPE_5PTO) && (desMoveSpType == YXConstants.MOVE_TYPE_NORMAL)){
				result = y1 / nmap.clipHeight;
			}else{
				result = yToRow(y1, x1, desMoveSpType);
			}
			return result;
		}
		
		public int lineToLine(int row, int line, int srcMoveSpType, int desMoveSpType){
			if (srcMoveSpType == desMoveSpType){
				return line;
			}
			if (srcMoveSpType == YXConstants.MOVE_TYPE_NORMAL){
				switch(desMoveSpType){
					case YXConstants.MOVE_TYPE_R45:
					case YXConstants.MOVE_TYPE_L45:
						return line - 1;
				}
			}
			if (desMoveSpType == YXConstants.MOVE_TYPE_NORMAL){
				switch(srcMoveSpType){
					case YXConstants.MOVE_TYPE_R45:
					case YXConstants.MOVE_TYPE_L45:
						return line + 1;
				}
			}
			int y1 = rowToy(row, line, srcMoveSpType);
			int x1 = lineTox(row, line, srcMoveSpType);
			int result = 0;
			if ((srcMoveSpType == YXConstants.MOVE_TYPE_5PTO) && (desMoveSpType == YXConstants.MOVE_TYPE_NORMAL)){
				result = x1 / nmap.clipWidth;
			}else{
				result = xToLine(y1, x1, desMoveSpType);
			}
			return result;
		}
		
	}
}
