/*
 * Loads a scene's map sprites in resumable stages, then each frame runs, depth-sorts, draws and
 * culls them, and drives a pool of bullets. init is called repeatedly with one-element cursor
 * arrays: stage 4 creates sprites from attribute free rects, stage 5 from the free layer, and
 * stage 6 allocates the bullet storage and the shared explosion sprite. runSprites updates every
 * sprite in BrewGameSprite.allSprites and builds the allSpritesY/allSpritexYIndex draw order that
 * paintSprites consumes. It then advances bullets and removes dead sprites while keeping that
 * order aligned. Bullets live as long[] rows in bulletPos and are drawn through one shared sprite
 * per bullet type from getBullet, while moveTo separately steps a sprite one map cell at a time
 * toward a packed target.
 */
namespace quavoza
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class MySprite
	{
		public const int ACTION_STAND = 0;
		public const int ACTION_MOVE = 1;
		public const int ACTION_RUN = 2;
		public const int ACTION_ATTACK = 3;
		public const int ACTION_ATTACK_INAIR = 4;
		public const int ACTION_DIE = 5;
		public const int ACTION_JUMP_INAIR = 6;
		public const int ACTION_JUMP_START = 7;
		public const int ACTION_JUMP_END = 8;
		public const int ACTION_CLIMB = 9;
		public const int ACTION_HANG = 10;
		public const int ACTION_HANG_JUMP = 11;
		public const int ACTION_HANG_DOWN = 12;

		/// <summary>
		/// Sort keys built by runSprites, one per entry of BrewGameSprite.allSprites; dead sprites
		/// and those with attribute[7] == 2 get 0, and attribute[7] == 1 adds 1000 to the bottom y.
		/// </summary>
		public List<int> allSpritesY = new List<int>();

		/// <summary>
		/// Indexes into BrewGameSprite.allSprites, reordered by MathC.sort against allSpritesY;
		/// paintSprites draws in this order and clearDeadSprite keeps it aligned after removals.
		/// </summary>
		public List<int> allSpritexYIndex = new List<int>();

		/// <summary>
		/// One shared sprite per bullet type, indexed by bullet spIndex and filled lazily by
		/// getBullet; every live bullet of that type is drawn and measured through this single
		/// instance.
		/// </summary>
		public BrewGameSprite[] bullets;
		public int bulletsLen;
		public YXScene scen;
		public BrewGameSprite hero;
		/// <summary>
		/// Fixed pool of maxBulletTotal slots, where a null slot is free. Row layout set by
		/// addBullet: 0 shooter spType, 1 bullet type, 2-3 position, 4 action, 5 frame, 6 drawn
		/// flag, 7-8 speed, 9 explosion kind, 10 exploding flag, 11 attack total, 12 timer
		/// interval, 13 timer, 14 own explosion action, 16 deadDistance, 17 shooter address or -1.
		/// </summary>
		public long[][] bulletPos;
		public int maxBulletTotal;
		public BrewGameSprite boomEffect;
		/// <summary>
		/// One-element array so createAllSprite can report back to init that an asynchronous 3D
		/// creation is still pending; starts true.
		/// </summary>
		private bool[] canCreateSprite = new bool[1];

		public MySprite(YXScene scen1)
		{
			hero = null;
			boomEffect = null;
			bullets = null;
			bulletsLen = 0;
			bulletPos = null;
			scen = scen1;
			canCreateSprite[0] = true;

		}

		/// <summary>
		/// Clears the global sprite list through BrewGameSprite.clearAllSprite, the draw-order
		/// lists and the bullet tables; only boomEffect is disposed, while the shared bullet
		/// sprites are just dropped from the array.
		/// </summary>
		public void dispose()
		{
			BrewGameSprite.clearAllSprite();
			allSpritesY.Clear();
			allSpritexYIndex.Clear();
			if (bullets != null)
			{
				for (int i = 0; i < bulletsLen; i++)
				{
					bullets[i] = null;
				}
				bullets = null;
			}
			if (bulletPos != null)
			{
				bulletPos = null;
			}
			if (boomEffect != null)
			{
				boomEffect.dispose();
				boomEffect = null;
			}
			hero = null;

		}

		/// <summary>
		/// Resumable loader. loadIndex[0] selects the stage (4, 5 or 6; other values do nothing and
		/// return 1), loadspindex[0] is the entry cursor within a stage and loadspindex2[0] the
		/// layer cursor in stage 4, all one-element arrays that survive between calls. With
		/// loadingonetime false each call creates at most one sprite and returns 1; with it true a
		/// stage runs to its end and falls through to the next stage check. Returns 2 while a
		/// sprite waits on asynchronous 3D creation, leaving the cursors unchanged so the same
		/// entry is retried.
		/// </summary>
		public int init(int[] loadindexa,bool loadingonetime,int[] loadIndex,int[] loadspindex,int[] loadspindex2)
		{
			// Without a map nothing is loaded and no cursor moves, so the caller keeps getting 1.
			if (scen.nmap == null)
			{
				return 1;
			}

			int[][] freeLayer = null;
			short[][][] freeRect = null;

			// Stage 4 reads the free rects of the layers listed in
			// Define._MAP_FREERECT_ATTRIBUTE_LAER_; if the first listed layer is null, the whole
			// stage is skipped.
			if (loadIndex[0] == 4)
			{
				freeLayer = scen.nmap.freeLayer;
				freeRect = scen.nmap.freeRect;

				if (freeRect != null)
				{
					short[][] speFreeRect = scen.nmap.speFreeRect;
					if (freeRect[Define._MAP_FREERECT_ATTRIBUTE_LAER_[0]] != null)
					{
						// isbreak records whether this call reached any rect, and a call that
						// reaches none is what moves loadIndex on to stage 5; breakloopjob carries
						// the single-step break out of the inner loop.
						bool isbreak = false;
						bool breakloopjob = false;
						for (int i = loadspindex2[0];i < Define._MAP_FREERECT_ATTRIBUTE_LAER_.Length;++i)
						{
							if (scen.nmap.freeRect[Define._MAP_FREERECT_ATTRIBUTE_LAER_[i]] == null)
							{
								continue;
							}
							for (int j = loadspindex[0];j < scen.nmap.freeRect[Define._MAP_FREERECT_ATTRIBUTE_LAER_[i]].Length;j++)
							{
								short[] fr = freeRect[Define._MAP_FREERECT_ATTRIBUTE_LAER_[i]][j];
                                // The sprite is anchored at the bottom centre of the rect: a rect
                                // at (40, 100) sized 32x48 gives x1 = 56, y1 = 148.
                                int x1 = fr[0] + fr[2] / 2;
                                int y1 = fr[1] + fr[3];
                                float z1 = 0;

                                if(scen.nmap.freeRect2 != null)
                                {
                                    // Depth comes from the first value of the matching freeRect2
                                    // entry; -2 is used when the map has no freeRect2 table.
                                    z1 = scen.nmap.freeRect2[Define._MAP_FREERECT_ATTRIBUTE_LAER_[i]][j][0];
                                }
                                else
                                {
                                    z1 = -2;
                                }

								// fr[4] is passed as the map cut index; only rects whose value is
								// 3 create a sprite, and the rest are just stepped over.
								int cw = fr[4];
								short[] rectattribute = null;
								int rectattributeLen = 0;
								// fr[9] indexes speFreeRect, with -1 meaning the rect has no extra
								// attribute row.
								if (fr[9] != -1)
								{
									rectattribute = speFreeRect[fr[9]];
									rectattributeLen = scen.nmap.speFreeRect[fr[9]].Length;
								}
								isbreak = true;
								if (cw == 3)
								{
									createAllSprite(cw,x1,y1,z1,fr[2],fr[3],null,0,rectattribute,rectattributeLen,canCreateSprite);
								}
								// Returning here leaves loadspindex untouched, so the pending rect
								// is visited again on the next call.
								if (!canCreateSprite[0])
								{
									return 2;
								}

								// In single-step mode the loop stops after this rect; loadspindex
								// is bumped by one below, so the next call starts at the following
								// rect.
								if (!loadingonetime)
								{
									breakloopjob = true;
									break;
								}

							}
                            if (breakloopjob)
                            {
                                break;
                            }
                            // The layer's rects are exhausted, so the layer cursor moves on and
                            // the rect cursor restarts at 0.
                            loadspindex2[0] = loadspindex2[0] + 1;
                            loadspindex[0] = 0;
						}
						if (isbreak)
						{
							loadspindex[0] = loadspindex[0] + 1;
						}
						else
						{
							loadIndex[0] = loadIndex[0] + 1;
							loadspindex[0] = 0;
						}
						// loadindexa[0] is lowered by one per working call of stages 4 and 5 while
						// it stays above 90.
						if(loadindexa[0] > 90)
						{
							loadindexa[0] = loadindexa[0] - 1;
						}
					}
					else
					{
						loadIndex[0] = loadIndex[0] + 1;
						loadspindex[0] = 0;
					}
				}
				else
				{
					loadIndex[0] = loadIndex[0] + 1;
					loadspindex[0] = 0;
				}
				// In single-step mode the call ends here; otherwise execution continues to the
				// stage 5 check, which runs only if loadIndex has already reached 5.
				if (!loadingonetime)
				{
					return 1;
				}
			}

			if (loadIndex[0] == 5)
			{
				freeLayer = scen.nmap.freeLayer;
				if (freeLayer != null)
				{
					bool isbreak = false;
					for (int i = loadspindex[0];i < scen.nmap.freeLayer.Length;i++)
					{
						int[] fl = freeLayer[i];
						// Row layout used here: [1] is passed as the map cut index, [2],[3] give
						// the position, [4],[5] the size, [6] the attribute count and [7..] the
						// attribute values; the sprite again sits at the bottom centre.
						int x1 = fl[2] + fl[4] / 2;
						int y1 = fl[3] + fl[5];
						int z1 = fl[1];
						int[] attribute = null;
						int attributeLen = 0;
						if (fl != null && fl[6] > 0)
						{
							// Everything from index 7 to the end of the row is copied, while
							// attributeLen is taken from [6] rather than from the copied length.
							attribute = new int[fl.Length - 7];
							attributeLen = fl[6];
							YXSystem.arraycopy(fl, 7, attribute, 0, attribute.Length);
						}
						isbreak = true;
						// Free-layer sprites get depth 0.
						createAllSprite(z1, x1, y1, 0, fl[4], fl[5], attribute, attributeLen,null,0,canCreateSprite);
						if (!canCreateSprite[0])
						{
							return 2;
						}

						if (!loadingonetime)
						{
							break;
						}
					}
					if (isbreak)
					{
						loadspindex[0] = loadspindex[0] + 1;
					}
					else
					{
						loadIndex[0] = loadIndex[0] + 1;
						loadspindex[0] = 0;
					}
					if (loadindexa[0] > 90)
					{
						loadindexa[0] = loadindexa[0] - 1;
					}
				}
				else
				{
					loadIndex[0] = loadIndex[0] + 1;
					loadspindex[0] = 0;
				}


				if (!loadingonetime)
				{
					return 1;
				}
			}

			// Stage 6 sizes the bullet tables, creates the shared explosion sprite and then
			// advances loadIndex to 7, after which init does nothing more.
			if (loadIndex[0] == 6)
			{
				int[] bulletPic = (int[]) mvs.getYXVar(16, true);
				if (bulletPic != null)
				{
					// Slots of bullets stay null until getBullet builds them on first use.
					bulletsLen = bulletPic.Length;
					bullets = new BrewGameSprite[bulletsLen];
				}

				maxBulletTotal = 0;
				if (mvs.getYXVar(44, true) != null)
				{
					int[] data = (int[]) mvs.getYXVar(44, true);
					// The fourth value of variable 44 is the pool size; if the variable is absent,
					// maxBulletTotal stays 0 and bulletPos stays null, so addBullet stores nothing
					// and runBullet and paintBullet return at once.
					maxBulletTotal = data[3];
					bulletPos = new long[maxBulletTotal][];
					for (int i = 0;i < maxBulletTotal;i++)
					{
						bulletPos[i] = null;
					}
				}

				string url = yxpublic.resImages(false);
				url += "bomb";
				// Parked at (-1000, -1000); paintBullet moves it to an exploding bullet only for
				// the duration of a draw.
				boomEffect = new BrewGameSprite(false,url,null,false,false,-1,-1,-1,-1,0,false,true,null,1);
				boomEffect.setpos(new Vector2(-1000,-1000),0,0);

                loadIndex[0] = loadIndex[0]+1;
                loadspindex[0] = 0; 
			}

			return 1;
		}

		/// <summary>
		/// Two-phase creation. While canCreateSprite[0] is true it resolves the sprite index, and
		/// for a 3D sprite flagged asynchronous it starts BrewGameSprite.createSprite3dGameObject
		/// as a coroutine, sets canCreateSprite[0] false and returns null. Later calls skip that
		/// phase and keep returning null while create3DAsynchronousIng is true. Once it is false
		/// they resolve the index again and build the sprite with createSprite and setSpAttribute.
		/// A -1 index yields null without creating anything.
		/// </summary>
		private BrewGameSprite createAllSprite(int mapcutindex, int cx1, int cy1,float cz, int cw, int ch, int[] attribute,int attributeLen,
		short[] rectAttribute,int rectAttributeLen,	bool[] canCreateSprite)
		{
			int spIndex = -1;

			if (canCreateSprite[0])
			{
				spIndex = scen.setMapCutIndexToSpIndex(mapcutindex,cx1,cy1,cz,cw,ch,attribute,attributeLen,rectAttribute,rectAttributeLen);
				if (spIndex == -1)
				{
					return null;
				}

				if (BrewGameSprite.spriteType3dOr2d(spIndex) == 1 && BrewGameSprite.isAsynchronous(spIndex))
				{
					BrewGameSprite.create3DAsynchronousIng = true;
					YXCanvas.canvas.StartCoroutine(BrewGameSprite.createSprite3dGameObject(spIndex));
				}
				else
				{
					BrewGameSprite.create3DAsynchronousIng = false;
				}
			}
			// Also reached on later calls with canCreateSprite[0] false; this is how a pending
			// coroutine keeps init returning 2.
			if (BrewGameSprite.create3DAsynchronousIng)
			{
				canCreateSprite[0] = false;
				return null;
			}

			canCreateSprite[0] = true;

			// spIndex is still -1 here only when the first phase was skipped, that is on the calls
			// after an asynchronous start.
			if (spIndex == -1)
			{
				spIndex = scen.setMapCutIndexToSpIndex(mapcutindex,cx1,cy1,cz,cw,ch,attribute,attributeLen,rectAttribute,rectAttributeLen);
				if (spIndex == -1)
				{
					return null;
				}
			}
            var sp = BrewGameSprite.createSprite(spIndex,cx1,cy1,false,null,null,true,null,true);
            scen.setSpAttribute(mapcutindex,spIndex,sp,cx1,cy1,cz,cw,ch,attribute,attributeLen,rectAttribute,rectAttributeLen);
			return sp;
		}

		/// <summary>
		/// Removes every sprite whose attribute[0] is 2: its bullets lose their owner link, the
		/// scene and the sprite release it, and it leaves allSprites. Runs after runSprites has
		/// built the draw order, hence the index repair below. BrewGameSprite.clearTypeSprite is
		/// called once if anything was removed.
		/// </summary>
		public void clearDeadSprite()
		{
			bool clearType = false;
			for (int i = 0;i < BrewGameSprite.allSprites.size();i++)
			{
				BrewGameSprite ms1 = (BrewGameSprite) BrewGameSprite.allSprites.elementAt(i);
				if (ms1 == null)
				{
					continue;
				}
				if (ms1.sod.attribute[0] == 2)
				{
					// Done first so bullets fired by this sprite stop pointing at it before it is
					// removed; destroyBullet skips the owner lookup when the link is -1.
					clearDeadSpriteBullet(ms1);
					scen.clearSprite(ms1);
					ms1.dispose();
					BrewGameSprite.allSprites.removeElementAt(i);
					// The sorted entry for this sprite is removed and later indices are shifted
					// down so they stay aligned with allSprites.
					// Decrementing i makes the loop revisit the element that shifted into this
					// position.
					int k = allSpritexYIndex.IndexOf(i);
					if (k >= 0)
					{
						allSpritexYIndex.RemoveAt(k);
						if (k < allSpritesY.Count)
						{
							allSpritesY.RemoveAt(k);
						}
					}
					// Example: removing index 2 turns stored indexes 3 and 5 into 2 and 4.
					for (int n = 0;n < allSpritexYIndex.Count;n++)
					{
						if (allSpritexYIndex[n] > i)
						{
							allSpritexYIndex[n] = allSpritexYIndex[n] - 1;
						}
					}
					i--;
					clearType = true;
				}
			}

			if(clearType)
			{
				BrewGameSprite.clearTypeSprite();
			}

		}

		/// <summary>
		/// Sets the owner field [17] to -1 on every bullet slot whose owner address matches ms1;
		/// the bullets themselves keep flying.
		/// </summary>
		public void clearDeadSpriteBullet(BrewGameSprite ms1)
		{

			int selfIndex = BrewGameSprite.getSpriteAddress(ms1);
			for (int i = 0;i < maxBulletTotal;i++)
			{
				if (bulletPos[i] == null)
				{
					continue;
				}
				if (bulletPos[i][17] == selfIndex)
				{
					bulletPos[i][17] = -1;
				}
			}
		}

		/// <summary>
		/// Per-frame update that does nothing unless YXCanvas.isRun(0) is true. Each sprite runs
		/// its logic and AI through the scene and gets a depth key, and the index list is sorted by
		/// those keys for paintSprites. Bullets then advance with off-view culling disabled, and
		/// dead sprites are removed last.
		/// </summary>
		public void runSprites(int useRect)
		{
			if (!YXCanvas.isRun(0))
			{
				return;
			}
			allSpritesY.Clear();
			allSpritexYIndex.Clear();
			for (int i = 0;i < BrewGameSprite.allSprites.size();i++)
			{
				BrewGameSprite ms1 = (BrewGameSprite) BrewGameSprite.allSprites.elementAt(i);
				if (ms1 == null)
				{
					// A null entry gets key 0 and no index, so it is never drawn.
					allSpritesY.Add(0);
					continue;
				}
				scen.runSprite(ms1);
				scen.runSpriteAi(ms1);
				int y = ms1.getY();
				// When a free rect type is given, the key is rect[1] + rect[3] of that rect
				// instead of getY.
				if (useRect != -1)
				{
					int[] rect = new int[4];
					ms1.getFreeRect(rect, useRect, -1, -1);
					y = rect[1] + rect[3];
				}

				// Key examples: a living sprite at y 300 gets 300, or 1300 when attribute[7] is 1;
				// a dead one, or one with attribute[7] 2, gets 0 whatever its y.
				if(ms1.life <= 0 || ms1.sod.attribute[7] == 2)
				{
					allSpritesY.Add(0);
				}
				else if (ms1.sod.attribute[7] == 1)
				{
					allSpritesY.Add(y + 1000);
				}
				else
				{
					allSpritesY.Add(y);
				}
				allSpritexYIndex.Add(i);
			}
			// Must run before clearDeadSprite, which repairs these sorted indexes as it removes
			// sprites.
			MathC.sort(allSpritexYIndex,allSpritesY,true);
			runBullet(false);
			clearDeadSprite();
		}

		/// <summary>
		/// Draws sprites in the order of allSpritexYIndex from the last runSprites, then live
		/// bullets, then whatever the scene draws for bullets.
		/// </summary>
		public void paintSprites(YXGraphics g)
		{
			int i = 0;
			int j = 0;
			for (;i < BrewGameSprite.allSprites.size();++i)
			{
				// Only positions covered by the index list are drawn, so sprites added since the
				// last runSprites wait until it runs again.
				if (i >= allSpritexYIndex.Count)
				{
					continue;
				}
				j = allSpritexYIndex[i];
				BrewGameSprite ms1 = (BrewGameSprite) BrewGameSprite.allSprites.elementAt(j);
				if (ms1 == null)
				{
					continue;
				}

				scen.paintSprite(g, ms1);
			}

			paintBullet(g);
			scen.paintSpriteBullet(g);

		}

		/// <summary>
		/// Moves a sprite on a cell grid toward one target at a time. attribute[9] holds the packed
		/// target (x &lt;&lt; 16 | y), or -1 when idle, and attributeBoolean[0] is the move
		/// request. Returns 0 when there is no sprite, no sod or no request; 1 when the step is
		/// blocked and the request dropped; 2 when a step was accepted and its target stored; 3
		/// while moving; 4 on arrival, snapped to the target and idle again.
		/// </summary>
		public int moveTo(BrewGameSprite hero1,bool moveView,bool checkcolides,int actionType1,
		bool xie45,bool moveInMap,int mapSpType,bool checkOverlapping,int moveTodireciton = -1,int moveViewType = 0)
		{
			if (hero1 == null || hero1.sod == null)
			{
				return 0;
			}

			int ret = 0;
			if (!hero1.sod.attributeBoolean[0])
			{
				return ret;
			}
			int direction = hero1.direction;
			if (moveTodireciton != -1)
			{
				direction = moveTodireciton;
			}
			if (hero1.sod.attribute[9] == -1)
			{
                float xadd = 0;
                float yadd = 0;
				// Directions 4 to 7 are the diagonal forms of 0 to 3 and turn xie45 on.
				switch (direction)
				{
					case 4:
						direction = 0;
						xie45 = true;
						break;
					case 5:
						direction = 1;
						xie45 = true;
						break;
					case 6:
						direction = 2;
						xie45 = true;
						break;
					case 7:
						direction = 3;
						xie45 = true;
						break;
				}
				// Offset of one cell. With clipWidth 32 and clipHeight 16, direction 6 becomes 2
				// with xie45, giving yadd -16 and xadd +32, or +64 when mapSpType is 3.
				switch (direction)
				{
					case 0:
						xadd -= scen.nmap.clipWidth;
						if (xie45)
						{
							if (mapSpType == 3)
							{
							   xadd -= scen.nmap.clipWidth;
							}
							yadd -= scen.nmap.clipHeight;
						}
						break;
					case 1:
						xadd += scen.nmap.clipWidth;
						if (xie45)
						{
							if (mapSpType == 3)
							{
							   xadd += scen.nmap.clipWidth;
							}
							yadd += scen.nmap.clipHeight;
						}
						break;
					case 2:
						yadd -= scen.nmap.clipHeight;
						if (xie45)
						{
							xadd += scen.nmap.clipWidth;
							if (mapSpType == 3)
							{
							   xadd += scen.nmap.clipWidth;
							}
						}
						break;
					case 3:
						yadd += scen.nmap.clipHeight;
						if (xie45)
						{
							xadd -= scen.nmap.clipWidth;
							if (mapSpType == 3)
							{
							   xadd -= scen.nmap.clipWidth;
							}
						}
						break;
				}
                float x1 = hero1.getX() + xadd;
                float y1 = 0;
				switch (mapSpType)
				{
					case 0:
						// mapSpType 0 probes one pixel above the step target.
						y1 = hero1.getY() + yadd - 1;
						break;
					case 1:
					case 2:
						y1 = hero1.getY() + yadd;
						break;
					case 3:
						y1 = hero1.getY() + yadd;
						break;
				}

				bool checkResult = false;

                // For mapSpType 1 and a sprite with spType 0, the target y must exceed the fourth
                // value of the sprite's action collide box rather than 0.
                int heroMinY = 0;
				if (mapSpType == 1 && hero1.spType == 0)
				{
                    float[] body = new float[4];
					hero1.getActionCollides(body, -1, -1, false);
                    heroMinY = (int) body[3];

				}
				bool inMap = true;
				// When moveInMap is set, targets on or beyond any map edge are refused.
				if (moveInMap)
				{
					if (x1 >= scen.nmap.getWidth() || x1 <= 0 || y1 >= scen.nmap.getHeight() || y1 <= heroMinY)
					{
						checkResult = false;
						inMap = false;
					}
				}
				if (inMap)
				{
					// Blocking probes per map type, applied only when checkcolides is set: type 0
					// tests the target point; type 1 tests x1 ± 1 at y1 - 1; type 2 tests the four
					// points x1 ± 1, y1 ± 1; type 3 tests x1 - clipWidth - 1, x1 - 1, x1 + 1 and
					// x1 + clipWidth + 1 on both rows y1 ± 1.
					switch (mapSpType)
					{
						case 0:
							checkResult = checkcolides ? !scen.nmap.isBalk(scen.nmap.getBalkIndex((int)x1, (int)y1,false)) : true;
							break;
						case 1:
							checkResult = true;
							if (checkcolides)
							{
	                            int[] temp = new int[]{(int)(x1 - 1),(int)(x1 + 1)};
								for (int ii = 0;ii < temp.Length;ii++)
								{
	                                if (scen.nmap.isBalk(scen.nmap.getBalkIndex(temp[ii], (int)(y1 - 1),false)))
									{
										checkResult = false;
										break;
									}
								}
							}
							break;
						case 2:
							checkResult = true;
							if (checkcolides)
							{
	                            int[] tempx = new int[]{(int)(x1 - 1),(int)(x1 + 1), (int)(x1 - 1),(int)(x1 + 1)};
	                            int[] tempy = new int[]{(int)(y1 - 1), (int)(y1 - 1), (int)(y1 + 1), (int)(y1 + 1)};
								for (int ii = 0;ii < tempx.Length;ii++)
								{
	                                if (scen.nmap.isBalk(scen.nmap.getBalkIndex(tempx[ii], tempy[ii],false)))
									{
										checkResult = false;
										break;
									}
								}
							}
							break;
						case 3:
							checkResult = true;
							if (checkcolides)
							{
	                            int[] temp = new int[]{(int)(x1- scen.nmap.clipWidth - 1),(int)(x1- 1), (int)(x1 + 1), (int)(x1+ scen.nmap.clipWidth + 1) };
	                            int[] temp2 = new int[]{(int)(y1 - 1),(int)(y1 + 1)};
								for (int ii = 0;ii < temp2.Length;ii++)
								{
									for (int i3 = 0; i3 < temp.Length;i3++)
									{
										if (scen.nmap.isBalk(scen.nmap.getBalkIndex(temp[i3], temp2[ii],false)))
										{
											checkResult = false;
											break;
										}
									}
									if (!checkResult)
									{
										break;
									}
								}
							}
							break;
					}
					// attribute[10] uses the same packing, and the low half is sign-extended back;
					// for example 6553650 unpacks to x 100, y 50. A step landing exactly on this
					// point is allowed even if a probe reported a block.
					int x2 = hero1.sod.attribute[10] >> 16;
					int y2 = (hero1.sod.attribute[10] << 16) >> 16;
					if (hero1.getX() + xadd == x2 && hero1.getY() + yadd == y2)
					{
						checkResult = true;
					}
				}
				if (checkResult)
				{
                    int toX = hero1.getX() + (int)xadd;
                    int toY = hero1.getY() + (int)yadd;
					// A true result from checkCollideWidthOtherSprite starts the move, while false
					// is treated as blocked.
					bool overlapping = scen.checkCollideWidthOtherSprite(hero1, toX, toY, checkOverlapping);
					if (overlapping)
					{
						hero1.sod.attribute[9] = (toX << 16 | toY);
						ret = 2;
						if (actionType1 != -1)
						{
							hero1.setActionToActionType(actionType1, 2, direction, false, true); //actionType,newAction,direction,isStopMove
						}
					}
					else
					{
						hero1.sod.attributeBoolean[0] = false;
						ret = 1;

					}
				}
				else
				{
					hero1.sod.attributeBoolean[0] = false;
					ret = 1;
				}
			}
			else
			{
                // Second phase: a target is already stored, so the sprite is stepped by its speed
                // toward it.
                bool bool1 = false;
				if (direction >= 4 && direction <= 7)
				{
					direction -= 4;
					xie45 = true;
				}
				int x2 = hero1.sod.attribute[9] >> 16;
				int y2 = (hero1.sod.attribute[9] << 16) >> 16;
				// Nothing moves while scen.moveing returns false, and the call then reports 3.
				if (scen.moveing(hero1))
				{
					if (actionType1 != -1)
					{
						hero1.setActionToActionType(actionType1, 0, direction, false, true); //actionType,newAction,direction,isStopMove
					}
                    // Speed gate: a sprite of spType 0 moves on every call when pvs.addSpeedGrade
                    // is non-zero. Otherwise a step happens only when MathC.updataTime reports
                    // that the interval in attribute64[10] has elapsed, with the timer kept in
                    // attribute64[9].
                    bool speedGradeIsZero = false;
                    if(pvs.addSpeedGrade != 0 && hero1.spType == 0)
                    {
                        speedGradeIsZero = true;
                    }
                    else
                    {
                        long[] time = new long[] { hero1.sod.attribute64[9] };
                        speedGradeIsZero = MathC.updataTime(time, (int)hero1.sod.attribute64[10], true);
                        hero1.sod.attribute64[9] = time[0];
                    }
                    if (speedGradeIsZero)
					{
						// Each branch steps x and/or y by speed, using half the speed for y on
						// diagonals of map type 3. It sets bool1 once the target is reached or
						// passed on the moved axes and optionally scrolls the view: horizontal
						// scrolling uses the speed of the hero field, vertical scrolling the speed
						// of hero1.
						switch (direction)
						{
							case 0:
								hero1.setX(hero1.getX() - hero1.speed);
								if (xie45)
								{
									if (mapSpType == 3)
									{
										hero1.setY(hero1.getY() - (hero1.speed / 2));
									}
									else
									{
										hero1.setY(hero1.getY() - hero1.speed);
									}
									bool1 = (hero1.getX() <= x2 && hero1.getY() <= y2) ? true : false;
								}
								else
								{
									bool1 = (hero1.getX() <= x2) ? true : false;
								}
								if (moveView)
								{
                                    bool jian = false;
									switch (moveViewType)
									{
										case 0:
											// With moveViewType 0, a screen width of 480 and viewX
											// 0, the view scrolls left while x is below 360.
											jian = (hero1.getX() < scen.nmap.viewX + yxpublic.pwidth() - (yxpublic.pwidth() / 4));
											break;
										case 1:
											jian = (hero1.getX() < scen.nmap.viewX + yxpublic.pwidth() - yxpublic.pwidth2());
											break;
									}
									if (jian)
									{
                                       int mapAddToX = -hero.speed;
                                       scen.nmap.moveViewX(mapAddToX, false);
									}
									if (xie45)
									{
										if (hero1.getY() < scen.nmap.viewY + yxpublic.pheight2())
										{
                                            scen.nmap.moveViewY(-hero1.speed, false);
										}
									}
								}
								break;
							case 1:
								hero1.setX(hero1.getX() + hero1.speed);
								if (xie45)
								{
									if (mapSpType == 3)
									{
										hero1.setY(hero1.getY() + (hero1.speed / 2));
									}
									else
									{
										hero1.setY(hero1.getY() + hero1.speed);
									}
									bool1 = (hero1.getX() >= x2 && hero1.getY() >= y2) ? true : false;
								}
								else
								{
									bool1 = (hero1.getX() >= x2) ? true : false;
								}
								if (moveView)
								{
                                    bool jia = false;
									switch (moveViewType)
									{
										case 0:
											// With moveViewType 0 and a screen width of 480, the
											// view scrolls right once x is more than 120 past
											// viewX.
											jia = (hero1.getX() > scen.nmap.viewX + (yxpublic.pwidth() / 4));
											break;
										case 1:
											jia = (hero1.getX() > scen.nmap.viewX + yxpublic.pwidth2());
											break;
									}
									if (jia)
									{
                                        int mapAddToX = hero.speed;
                                        scen.nmap.moveViewX(mapAddToX, false);
									}
									if (xie45)
									{
										if (hero1.getY() > scen.nmap.viewY + yxpublic.pheight2())
										{
											scen.nmap.moveViewY(hero1.speed, false);
										}
									}
								}
								break;
							case 2:
								if (xie45)
								{
									if (mapSpType == 3)
									{
										hero1.setY(hero1.getY() - (hero1.speed / 2));
									}
									else
									{
										hero1.setY(hero1.getY() - hero1.speed);
									}
									hero1.setX(hero1.getX() + hero1.speed);
									bool1 = (hero1.getX() >= x2 && hero1.getY() <= y2) ? true : false;
								}
								else
								{
									hero1.setY(hero1.getY() - hero1.speed);
									bool1 = (hero1.getY() <= y2) ? true : false;
								}
								if (moveView)
								{
                                    bool jian = false;
									switch (moveViewType)
									{
										case 0:
											jian = (hero1.getY() < scen.nmap.viewY + yxpublic.pheight() - (yxpublic.pheight() / 4));
											break;
										case 1:
											jian = (hero1.getY() < scen.nmap.viewY + yxpublic.pheight2());
											break;
									}
									if (jian)
									{
										scen.nmap.moveViewY(-hero1.speed, false);
									}
									if (xie45)
									{
										if (hero1.getX() > scen.nmap.viewX + (yxpublic.pwidth() / 2))
										{
											int mapAddToX = hero.speed;
                                            scen.nmap.moveViewX(mapAddToX, false);
										}
									}
								}
								break;
							case 3:
								if (xie45)
								{
									if (mapSpType == 3)
									{
										hero1.setY(hero1.getY() + (hero1.speed / 2));
									}
									else
									{
										hero1.setY(hero1.getY() + hero1.speed);
									}
									hero1.setX(hero1.getX() - hero1.speed);
									bool1 = (hero1.getX() <= x2 && hero1.getY() >= y2) ? true : false;
								}
								else
								{
									hero1.setY(hero1.getY() + hero1.speed);
									bool1 = (hero1.getY() >= y2) ? true : false;
								}
								if (moveView)
								{
                                    bool jian = false;
									switch (moveViewType)
									{
										case 0:
											jian = (hero1.getY() > scen.nmap.viewY + yxpublic.pheight() * 3 / 4);
											break;
										case 1:
											jian = (hero1.getY() > scen.nmap.viewY + yxpublic.pheight2());
											break;
									}
									if (jian)
									{
										scen.nmap.moveViewY(hero1.speed, false);
									}
									if (xie45)
									{
										if (hero1.getX() < scen.nmap.viewX + yxpublic.pwidth2())
										{
											int mapAddToX = -hero.speed;
                                            scen.nmap.moveViewX(mapAddToX, false);
										}
									}
								}
								break;
						}
					}
				}
				// Arrival snaps the sprite exactly onto the target, discarding any overshoot from
				// a large speed; a call that made no step leaves bool1 false and reports 3.
				if (bool1)
				{
					hero1.sod.attribute[9] = -1;
					hero1.setY(y2);
					hero1.setX(x2);
					hero1.sod.attributeBoolean[0] = false;
					ret = 4;
				}
				else
				{
					ret = 3;
				}
			}
			return ret;
		}

		/// <summary>
		/// Places a sprite at a cell; for clip maps, it corrects the position by the sprite's move
		/// type from object 46 when the cell size does not match that type. Type 0 shifts left by
		/// clipWidth2 for a double-width cell, types 1 to 3 shift right for a single-width cell
		/// (type 3 by a further clipWidth), and types 2 and 3 lift by clipHeight for a
		/// double-height cell.
		/// </summary>
		public void setSpritePos(BrewGameSprite bs, int cx1, int cy1, int cw, int ch, bool isClipMap)
		{
			sbyte[] moveSpType = (sbyte[]) mvs.loadObject(46);
			bs.moveSpType = moveSpType[bs.spIndex];
			bs.setX(cx1);
			bs.setY(cy1);
			if (isClipMap)
			{
				switch (bs.moveSpType)
				{
					case 0:
						if (cw == scen.nmap.clipWidth * 2)
						{
							bs.setX(cx1 - scen.nmap.clipWidth2);
						}
						break;
					case 1:
						if (cw == scen.nmap.clipWidth)
						{
							bs.setX(cx1 + scen.nmap.clipWidth2);
						}
						break;
					case 2:
						if (cw == scen.nmap.clipWidth)
						{
							bs.setX(cx1 + scen.nmap.clipWidth2);
						}
						if (ch == scen.nmap.clipHeight * 2)
						{
							bs.setY(bs.getY() - scen.nmap.clipHeight);
						}
						break;
					case 3:
						if (cw == scen.nmap.clipWidth)
						{
							bs.setX(cx1 + scen.nmap.clipWidth2 + scen.nmap.clipWidth);
						}
						if (ch == scen.nmap.clipHeight * 2)
						{
							bs.setY(bs.getY() - scen.nmap.clipHeight);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Fires one bullet from bs. For each shooter spIndex, variable 29 holds triples of bullet
		/// type, flight action type and explosion action type. For the row {4,1,2, 7,0,3}, a bullet
		/// of type 7 sets attribute[1] to 0 and attribute[2] to 3; with no matching triple both
		/// stay 0. The action types are resolved through the bullet's actionTypes for the shooter's
		/// direction, and the assembled row goes into the first free pool slot.
		/// </summary>
		public void addBullet(BrewGameSprite bs,BrewGameSprite bullet,int cx,int cy,int xspeed,int yspeed,int deadDistance)
		{
			bool result = false;
            sbyte[][] b = (sbyte[][]) mvs.getYXVar(29, true);
			if (b == null || bs.spIndex >= b.Length || b[bs.spIndex] == null)
			{

			}
			else
			{
				for (int i = 0, len = b[bs.spIndex].Length;i < len;i += 3)
				{
					if (bullet.spIndex == b[bs.spIndex][i])
					{
						bs.sod.attribute[1] = b[bs.spIndex][i + 1];
						bs.sod.attribute[2] = b[bs.spIndex][i + 2];
						result = true;
						break;
					}
				}
			}
			if (!result)
			{
				bs.sod.attribute[1] = 0;
				bs.sod.attribute[2] = 0;
			}
			byte[] planeType = bullet.yxd.actionTypes[bs.sod.attribute[1]];
			byte[] boomType = bullet.yxd.actionTypes[bs.sod.attribute[2]];
			byte planezhen = (byte) bullet.sod.attribute[3];
			int direction = bs.direction;
			int planeType1 = 0;
			int boomType1 = 0;
			// A direction beyond the bullet's directionLen leaves both actions at 0.
			if (direction < bullet.yxd.directionLen)
			{
				if (planeType != null)
				{
					planeType1 = planeType[direction];
				}
				if (boomType != null)
				{
					boomType1 = boomType[direction];
				}
			}
            short[][] bullet_useskill = (short[][])mvs.getYXVar(31, true);
			int attackarea = bullet_useskill[bullet.spIndex][0];
			// Attack power adds the shooter's attackzi and addAttackzi to the bullet's; the first
			// value of variable 31 for this bullet type lands in slot 12, which runBullet uses as
			// the movement timer interval.
			long[] temp = new long[]{bs.spType,bullet.spIndex,cx,cy,planeType1,0,1,xspeed,yspeed,planezhen,0,bs.attackzi + bs.addAttackzi + bullet.attackzi,attackarea,0,boomType1,0,deadDistance, BrewGameSprite.getSpriteAddress(bs)};
			// Marks the shooter as having a bullet out; destroyBullet clears the mark when the
			// slot is freed.
			bs.sod.attributeBoolean[3] = true;
			addBullet(temp,temp.Length);
		}

		/// <summary>
		/// Stores a copy of the row in the first empty slot; when every slot is taken, the bullet
		/// is dropped without notice.
		/// </summary>
		public void addBullet(long[] ctemp,int ctempLen)
		{
			for (int i = 0;i < maxBulletTotal;i++)
			{
				if (bulletPos[i] == null)
				{
					bulletPos[i] = ArrayOp.clone(ctemp);
					break;
				}
			}
		}

		/// <summary>
		/// Draws every slot whose flag [6] is 1. One sprite instance serves all bullets of a type,
		/// so it is moved to the bullet's position for the in-view test and the draw, then put
		/// back.
		/// </summary>
		public void paintBullet(YXGraphics g)
		{
			if (bulletPos == null)
			{
				return;
			}
            float[] c = new float[4];
			for (int i = 0;i < maxBulletTotal;i++)
			{
				if (bulletPos[i] == null)
				{
					continue;
				}
				if (bulletPos[i][6] == 1)
				{
					// Only explosions of kind above 1 use boomEffect; kind 1 explosions play on
					// the bullet's own sprite through the else branch.
					if (bulletPos[i][10] == 1 && bulletPos[i][9] > 1)
					{
						if (boomEffect != null)
						{
							int x2 = boomEffect.getX();
							int y2 = boomEffect.getY();
							boomEffect.setX((int) bulletPos[i][2]);
							boomEffect.setY((int) bulletPos[i][3]);
							boomEffect.getActionCollides(c, (int) bulletPos[i][4], (int) bulletPos[i][5], false);
							if (scen.nmap.inView(c[0], c[1], c[2], c[3]))
							{
								boomEffect.drawActionFrame(g, (int) bulletPos[i][4], (int) bulletPos[i][5], (int) bulletPos[i][2], (int) bulletPos[i][3], false, Vector3.zero, 0, false,false,false,false,false,null,0);
							}
							boomEffect.setX(x2);
							boomEffect.setY(y2);
						}
					}
					else
					{
						int x2 = bullets[(int) bulletPos[i][1]].getX();
						int y2 = bullets[(int) bulletPos[i][1]].getY();
						bullets[(int) bulletPos[i][1]].setX((int) bulletPos[i][2]);
						bullets[(int) bulletPos[i][1]].setY((int) bulletPos[i][3]);
						bullets[(int) bulletPos[i][1]].getActionCollides(c, (int) bulletPos[i][4], (int) bulletPos[i][5], false);
						if (scen.nmap.inView(c[0], c[1], c[2], c[3]))
						{
                            bullets[(int) bulletPos[i][1]].drawActionFrame(g, (int) bulletPos[i][4], (int) bulletPos[i][5], (int) bulletPos[i][2], (int) bulletPos[i][3],false, Vector3.zero, 0, false,false,false,false,false,null,0);
						}
						bullets[(int) bulletPos[i][1]].setX(x2);
						bullets[(int) bulletPos[i][1]].setY(y2);
					}
				}
			}
		}

		/// <summary>
		/// Advances every live bullet by one step. Exploding rows play their explosion to the last
		/// frame and are then freed. Flying rows loop their animation, update the mask flag and
		/// explode on a blocking map cell. Otherwise they move when their timer ticks, hit a sprite
		/// or an enemy bullet, or are freed on leaving the map, or the view when destroyNotInView
		/// is true.
		/// </summary>
		public void runBullet(bool destroyNotInView)
		{
			if (bulletPos == null)
			{
				return;
			}
			for (int i = 0;i < maxBulletTotal;i++)
			{
				if (bulletPos[i] == null)
				{
					continue;
				}
				if (bulletPos[i][10] == 1)
				{
					bool destroyButtle = false;
					// Kind 1 plays action [4] on the bullet's own sprite, and a kind above 1 plays
					// it on boomEffect; passing the last frame frees the slot through
					// destroyBullet(i, true).
					if (bulletPos[i][9] == 1)
					{
						if (bulletPos[i][5] < bullets[(int) bulletPos[i][1]].yxd.actionFrameTotals[(int) bulletPos[i][4]] - 1)
						{
							bulletPos[i][5] = bulletPos[i][5] + 1;
						}
						else
						{
							destroyButtle = true;
						}
					}
					else if (bulletPos[i][9] > 1)
					{
						if (boomEffect != null && bulletPos[i][5] < boomEffect.yxd.actionFrameTotals[(int) bulletPos[i][4]] - 1)
						{
							bulletPos[i][5] = bulletPos[i][5] + 1;
						}
						else
						{
							destroyButtle = true;
						}
					}
					if (destroyButtle)
					{
						destroyBullet(i,true);
					}
				}
				else
				{
					if (bulletPos[i][5] < bullets[(int) bulletPos[i][1]].yxd.actionFrameTotals[(int) bulletPos[i][4]] - 1)
					{
						bulletPos[i][5] = bulletPos[i][5] + 1;
					}
					else
					{
						bulletPos[i][5] = 0;
					}
					int x1 = (int) bulletPos[i][2];
					int y1 = (int) bulletPos[i][3];

					short[] rect = bullets[(int) bulletPos[i][1]].getFreeRect(0,(int) bulletPos[i][4],(int) bulletPos[i][5]);
					if (rect != null)
					{
						// The probe point is the centre of free rect 0, offset from the bullet
						// origin; [6] becomes 0, meaning not drawn, when either that point or the
						// origin is masked.
						x1 += rect[0] + rect[2] / 2;
						y1 += rect[1] + rect[3] / 2;
					}
					if (scen.nmap.isMask(x1, y1) || scen.nmap.isMask((int) bulletPos[i][2], (int) bulletPos[i][3]))
					{
						bulletPos[i][6] = 0;
					}
					else
					{
						bulletPos[i][6] = 1;
					}
					int bulletToRow = scen.nmap.toRow(y1);
					int bulletToLine = scen.nmap.toLine(x1);
					int balkindex = scen.nmap.getBalkIndex(bulletToLine,bulletToRow,true);
					if (scen.nmap.isBalk(balkindex))
					{
						destroyBullet(i,false);

					}
					else
					{
						// [12] is the interval and [13] the running timer for MathC.updataTime.
						long[] time = new long[]{bulletPos[i][13]};
						if (MathC.updataTime(time,(int) bulletPos[i][12],true))
						{
							long xx = bulletPos[i][7];
							long yy = bulletPos[i][8];
							// Speeds above 50 in magnitude are scaled down per step: 3000 gives
							// 3000/500 - 3000/1000 = 3, and -3000 gives -3; values up to 50 are
							// applied as they are.
							if (Mathf.Abs(xx) > 50)
							{
								xx = xx / 500 - xx / 1000;
							}
							if (Mathf.Abs(yy) > 50)
							{
								yy = yy / 500 - yy / 1000;
							}
							bulletPos[i][2] += xx;
							bulletPos[i][3] += yy;
						}
						bulletPos[i][13] = time[0];
                        // Size comes from the current action's collide box, position from the
                        // bullet origin.
                        float[] body = new float[4];
						bullets[(int) bulletPos[i][1]].getActionCollides(body, (int) bulletPos[i][4], (int) bulletPos[i][5],false);
						body[0] = (int) bulletPos[i][2];
						body[1] = (int) bulletPos[i][3];
                        float[]arect = new float[] {scen.nmap.viewX, scen.nmap.viewY, scen.nmap.viewWidth, scen.nmap.viewHeight };
						// Off-view culling applies only when destroyNotInView is true. Otherwise
						// the sprite test runs first, the bullet test runs only if no sprite was
						// hit, and the map-bounds check applies only to a bullet that hit nothing.
						if (destroyNotInView && !MathC.rectisCollide(body, arect))
						{
							destroyBullet(i,true);
						}
						else if (!bulletAttackSprite(i, 0, 0) && !bulletAttackBullet(i))
						{
							arect = new float[] {0, 0, scen.nmap.getWidth(), scen.nmap.getHeight()};
							if (!MathC.rectisCollide(body, arect))
							{
								destroyBullet(i,true);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Tests the bullet in slot selectIndex against every other flying bullet fired by a
		/// different spType, using free rect 0 sizes at the bullet origins. On the first overlap
		/// both start exploding, or are freed if they have no explosion, and true is returned.
		/// </summary>
		public bool bulletAttackBullet(int selectIndex)
		{
            int[] body = new int[4];
			bullets[(int) bulletPos[selectIndex][1]].getFreeRect(body,0,(int) bulletPos[selectIndex][4],(int) bulletPos[selectIndex][5]);
			body[0] = (int) bulletPos[selectIndex][2];
			body[1] = (int) bulletPos[selectIndex][3];
			for (int i = 0;i < maxBulletTotal;i++)
			{
				if (bulletPos[i] == null)
				{
					continue;
				}
				if (i == selectIndex)
				{
					continue;
				}
				if (bulletPos[i][10] == 1)
				{
					continue;
				}
				if (bulletPos[i][0] == bulletPos[selectIndex][0])
				{
					continue;
				}
                int[] body2 = new int[4];
                bullets[(int)bulletPos[i][1]].getFreeRect(body2, 0, (int)bulletPos[i][4], (int)bulletPos[i][5]);
                body2[0] = (int)bulletPos[i][2];
                body2[1] = (int)bulletPos[i][3];
				if (MathC.rectisCollide(body, body2))
				{
					destroyBullet(i,false);
					destroyBullet(selectIndex,false);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Hit test of one bullet against all sprites except its shooter, hidden ones and those
		/// with no life; with attackType 0 the scene must also allow the target through
		/// isCanAttackBullet. Any overlap destroys the bullet and returns true. Sprites with
		/// canDestroy take damage through byBulletAttackAddLife, except with attackType 1 against
		/// the shooter's own spType.
		/// </summary>
		public bool bulletAttackSprite(int i,int type,int attackType)
		{
            float[] body = new float[4]; //飞行内容范围

			// Area bullets use a square of side attackArea centred on the origin, so attackArea 40
			// at (100, 200) gives (80, 180, 40, 40); they damage every overlapping sprite.
			if (bullets[(int) bulletPos[i][1]].attackArea > 0)
			{
				int bodyhalf = (int) bullets[(int) bulletPos[i][1]].attackArea / 2;
				body[0] = (int) bulletPos[i][2] - bodyhalf;
				body[1] = (int) bulletPos[i][3] - bodyhalf;
				body[2] = (int) bullets[(int) bulletPos[i][1]].attackArea;
				body[3] = (int) bullets[(int) bulletPos[i][1]].attackArea;
			}
			else
			{
				getEffBulletCollide(body, bullets[(int) bulletPos[i][1]], (int) bulletPos[i][4], (int) bulletPos[i][5]);
				body[0] += (int) bulletPos[i][2];
				body[1] += (int) bulletPos[i][3];
			}

			int deadType = 0;
			bool canDestroyByBullet = false;
			for (int j = 0;j < BrewGameSprite.allSprites.size();j++)
			{
				BrewGameSprite ms1 = (BrewGameSprite) BrewGameSprite.allSprites.elementAt(j);
				if (ms1 == null)
				{
					continue;
				}
				if (BrewGameSprite.getSpriteAddress(ms1) == bulletPos[i][17])
				{
					continue;
				}
				if (attackType == 0 && !scen.isCanAttackBullet(bulletPos[i],ms1))
				{
					continue;
				}
				if (!ms1.canShow)
				{
					continue;
				}
				if (ms1.life <= 0)
				{
					continue;
				}
                float[] t_body = new float[4];
				if (type == 1)
				{
					ms1.getActionCollides(t_body, -1, -1, false);
				}
				else
				{
					// The target box for type 0 is free rect 1, else free rect 0, else the action
					// collide box, each placed at the sprite's position.
					short[] rect = ms1.getFreeRect(1,-1,-1);
					if (rect == null)
					{
						rect = ms1.getFreeRect(0,-1,-1);
						if (rect == null)
						{
							ms1.getActionCollides(t_body, -1, -1,false);
						}
						else
						{
							t_body[0] = ms1.getX() + rect[0];
							t_body[1] = ms1.getY() + rect[1];
							t_body[2] = rect[2];
							t_body[3] = rect[3];
						}
					}
					else
					{
						t_body[0] = ms1.getX() + rect[0];
						t_body[1] = ms1.getY() + rect[1];
						t_body[2] = rect[2];
						t_body[3] = rect[3];
					}
				}
				bool check2 = MathC.rectisCollide(t_body,body);

				if (check2)
				{
					if (ms1.canDestroy)
					{
						if (attackType == 1 && ms1.spType == bulletPos[i][0])
						{
							deadType = 9;
						}
						else
						{
							deadType = 5;
							scen.byBulletAttackAddLife(ms1,bulletPos[i]);
							ms1.isbyattack = true;
						}
					}
					canDestroyByBullet = true;
					// A point bullet stops at its first target and jumps to the centre of that
					// target's action collide box, so its explosion plays there.
					if (bullets[(int) bulletPos[i][1]].attackArea <= 0)
					{
                        float[] t_body2 = new float[4];
						ms1.getActionCollides(t_body2,-1,-1,false);
						bulletPos[i][2] = (long) (t_body2[0] + t_body2[2] / 2);
						bulletPos[i][3] = (long) (t_body2[1] + t_body2[3] / 2);
						break;
					}
				}
			}
			if (canDestroyByBullet)
			{
				destroyBullet(i,false);
				return true;
			}
			return false;
		}

		/// <summary>
		/// With qiangzi false and an explosion kind in [9], the slot switches to exploding: kind 1
		/// plays the bullet's own action [14], and kind k above 1 plays boomEffect action k - 2
		/// (kind 3 gives action 1), both from frame 0. Otherwise the slot is freed, and a
		/// still-linked shooter has attributeBoolean[3] cleared.
		/// </summary>
		public void destroyBullet(int selectIndex,bool qiangzi)
		{
			bool destroyByQiangzi = false;
			if (qiangzi)
			{
				destroyByQiangzi = true;
			}
			if (!destroyByQiangzi && bulletPos[selectIndex][9] != 0)
			{
				bulletPos[selectIndex][10] = 1;
				if (bulletPos[selectIndex][9] == 1)
				{
					bulletPos[selectIndex][4] = bulletPos[selectIndex][14];
					bulletPos[selectIndex][5] = 0;
				}
				else
				{
					bulletPos[selectIndex][4] = bulletPos[selectIndex][9] - 2;
					bulletPos[selectIndex][5] = 0;
				}
			}
			else
			{
				if (bulletPos[selectIndex][17] != -1)
				{
					BrewGameSprite ms1 = BrewGameSprite.getSpriteFromAddress((int) bulletPos[selectIndex][17]);
					ms1.sod.attributeBoolean[3] = false;
				}
				bulletPos[selectIndex] = null;
			}
		}

		/// <summary>
		/// Fills body with the bullet sprite's first free rect among types 2, 1 and 0, or else its
		/// action collide box. The result is offset by the sprite's position plus 1000 on each
		/// axis, and bulletAttackSprite then adds the bullet origin. The added 1000 matches the
		/// (-1000, -1000) position getBullet gives each bullet sprite.
		/// </summary>
		public void getEffBulletCollide(float[] body, BrewGameSprite ms1, int aciton, int frame)
		{
			bool check = false;
			for (int i = 2;i > -1;i--)
			{
				short[] rect = ms1.getFreeRect(i, aciton, frame);
				if (rect != null)
				{
					body[0] = ms1.getX()+rect[0]+1000;
					body[1] = ms1.getY()+rect[1]+1000;
					body[2] = rect[2];
					body[3] = rect[3];
					check = true;
					break;
				}
			}
			if (!check)
			{
				ms1.getActionCollides(body, aciton, frame,false);
				body[0] += 1000;
				body[1] += 1000;
			}

		}

		/// <summary>
		/// Returns the bullet sprite for bs's index-th triple in variable 29; a row of length 6
		/// accepts index 0 or 1, and index 1 reads the type at position 3. A missing table or row,
		/// or an index out of range, gives null.
		/// </summary>
		public BrewGameSprite getBullet(BrewGameSprite bs,int index)
		{
			if (bs == null)
			{
				return null;
			}
			if (index < 0)
			{
				return null;
			}
            sbyte[][]b = (sbyte[][]) mvs.getYXVar(29, true);
			if (b == null)
			{
				return null;
			}
			if (bs.spIndex >= b.Length)
			{
				return null;
			}
			if (b[bs.spIndex] == null)
			{
				return null;
			}
			if (index >= b[bs.spIndex].Length / 3)
			{
				return null;
			}
			int bulletIndex = b[bs.spIndex][index * 3];
			return getBullet(bulletIndex);
		}

		/// <summary>
		/// Cached lookup that builds a bullet type's sprite on first request from variables 14
		/// (image), 26 (attack area), 21 (speed), 25 (attack) and 30 (explosion kind). It uses 0, 8
		/// and 100 when those tables are absent, and returns null when the image table is absent or
		/// the index is out of range.
		/// </summary>
		public BrewGameSprite getBullet(int bulletIndex)
		{
			if (bullets == null)
			{
				return null;
			}
			if (bulletIndex < 0 || bulletIndex >= bulletsLen)
			{
				return null;
			}
			BrewGameSprite bullet = bullets[bulletIndex];
			if (bullet != null)
			{
				return bullet;
			}
            string[] strpic = (string[]) mvs.getYXVar(14, true);
            int[] attackarea = (int[])mvs.getYXVar(26, true);
            int[] speed = (int[])mvs.getYXVar(21, true);
            int[] attackzi = (int[])mvs.getYXVar(25, true);
			sbyte[] boomtype = (sbyte[]) mvs.getYXVar(30, true);
			if (strpic != null)
			{
				string strPicIn = strpic[bulletIndex];
				bullet = new BrewGameSprite(false,strPicIn,null,true,false,-1,-1,-1,-1,0,false,true,null,1);
				bullet.spIndex = bulletIndex;
				if (attackarea != null)
				{
					bullet.attackArea = (short) attackarea[bulletIndex];
				}
				else
				{
					bullet.attackArea = 0;
				}
				int[] actionlen = new int[1];
				int[] yxdDirectionType = new int[1];
                byte[][] actiontypes = BrewGameSprite.getActionData(null,actionlen,yxdDirectionType,bulletIndex);
				bullet.yxd.setActionType(actiontypes, actionlen[0], yxdDirectionType[0],true);
				if (speed != null)
				{
					bullet.speed = speed[bulletIndex];
				}
				else
				{
					bullet.speed = 8;
				}
				bullet.setpos(new Vector2(-1000, -1000), 0, 0);
				if (attackzi != null)
				{
					bullet.attackzi = attackzi[bulletIndex];
				}
				else
				{
					bullet.attackzi = 100;
				}
				// The explosion kind stored here is what addBullet copies into row slot 9.
				bullet.sod.attribute[3] = boomtype[bulletIndex];

				bullets[bulletIndex] = bullet;
			}
			return bullet;
		}
	}
}
