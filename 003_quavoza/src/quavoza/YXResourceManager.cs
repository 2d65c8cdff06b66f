/*
 * Caches resource images by index, loading each one lazily from a name table and remembering which
 * indexes could not be loaded. On first use createImage builds the arrays from two tables read
 * through mvs.loadObject (cut data from 51, names from 49). It then loads one image, every image
 * (-1) or none (-2). getImage and the cut helpers read the cache. clearImage disposes the loaded
 * images and resets the failure flags; with delresImage it also drops the arrays, so the next
 * createImage rebuilds them.
 */
using System;
using UnityEngine;
using quavoza;

namespace quavoza
{
    public class YXResourceManager
    {
        /// <summary>
        /// resImg[i] is the loaded image or null; resImgCanCreate[i] turns false after a missing
        /// name or a failed load; resImgCuts[i][0] is the cut count.
        /// </summary>
        public Image[] resImg;
        public sbyte[][] resImgCuts;
        public bool[] resImgCanCreate;
        public int resImgTotal;

        /// <summary>
        /// Secondary image groups: each of bigImgToSmallImgIndexLen groups has
        /// bigImgToSmallImgBufferMax entries in otherImages and otherImageIndexs, plus one counter
        /// in otherImageSelectIndexs.
        /// </summary>
        public short[] bigImgToSmallImgIndex;
        public sbyte[] bigImgToSmallImgBufferMax;
        public int bigImgToSmallImgIndexLen;
        public Image[][] otherImages;
        public sbyte[][] otherImageIndexs;
        public short[] otherImageSelectIndexs;

        public YXResourceManager()
        {
            resImg = null;
            resImgCanCreate = null;
            resImgCuts = null;
            resImgTotal = 0;

            bigImgToSmallImgIndex = null;
            bigImgToSmallImgBufferMax = null;
            bigImgToSmallImgIndexLen = 0;

            otherImageIndexs = null;
            otherImageSelectIndexs = null;
            otherImages = null;
            // -2 only runs the table setup.
            createImage(-2, false);
        }

        public void dispose()
        {
            clearImage(true);
        }

        public void createImage(int imgIndex,bool isMeshImg)
        {
            string[] imgNames = null;
            int len = 0;
            if (resImg == null)
            {
                object obj =  mvs.loadObject(51);
                resImgCuts = (sbyte[][])obj;
                // This length is overwritten by the name table's length, so the array sizes follow
                // the names.
                len = resImgCuts.Length;

                imgNames = (string[])mvs.loadObject(49);
                len = imgNames.Length;
                resImgTotal = len;
                resImg = new Image[len];
                resImgCanCreate = new bool[len];
                for (int i = 0; i < len; i++)
                {
                    resImgCanCreate[i] = true;
                }
            }
            switch (imgIndex)
            {
                case -2:
                    break;
                case -1:
                    // imgNames is still set only when the tables were built in this same call;
                    // otherwise the name table is read again.
                    if (imgNames == null)
                    {
                        imgNames = (string[])mvs.loadObject(49);
                        len = imgNames.Length;
                    }
                    // Loads every missing entry without checking resImgCanCreate, so earlier
                    // failures are retried; entries that are already loaded are kept.
                    for (int i = 0; i < len; i++)
                    {
                        if (resImg[i] == null)
                        {
                            if (imgNames[i] == null)
                            {
                                resImgCanCreate[i] = false;
                                continue;
                            }
                            // The path is the resImages() prefix + trimmed name + ".png"; for
                            // example, " hero " gives prefix + "hero.png".
                            string imgname = yxpublic.resImages() + imgNames[i].Trim() + ".png";
                            resImg[i] = Image.createImage(imgname, isMeshImg);
                            if (resImg[i] == null)
                            {
                                resImgCanCreate[i] = false;
                                continue;
                            }
                        }
                    }
                    break;
                default:
                    // Skipped when the image is already loaded or failed before; an index outside
                    // 0..resImgTotal-1 throws.
                    if (resImg[imgIndex] == null && resImgCanCreate[imgIndex])
                    {
                        if (imgNames == null)
                        {
                            imgNames = (string[])mvs.loadObject(49);
                            len = imgNames.Length;
                        }
                        if (imgNames[imgIndex] != null)
                        {
                            string imgname = yxpublic.resImages() + imgNames[imgIndex].Trim() + ".png";
                            resImg[imgIndex] = Image.createImage(imgname, isMeshImg);

                        }
                        // Covers both a null name and a failed load.
                        if (resImg[imgIndex] == null)
                        {
                            resImgCanCreate[imgIndex] = false;
                            break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// With create false, this returns whatever is cached, which may be null.
        /// </summary>
        public Image getImage(int imgIndex, bool create, bool isMeshImg = false)
        {
            if (create)
            {
                createImage(imgIndex, isMeshImg);
            }
            return resImg[imgIndex];
        }

        /// <summary>
        /// Image height split evenly by integer division: 300 pixels with 3 cuts gives 100. An
        /// unloaded image gives a count of 0, so this returns 0 and never loads the image itself.
        /// </summary>
        public int getImageCutHeight(int imgIndex, bool isMeshImg)
        {
            int total = getImageCutTotal(imgIndex);
            if (total == 0)
            {
                return 0;
            }
            return getImage(imgIndex, false, isMeshImg).getHeight() / total;
        }

        /// <summary>
        /// Loads the image first and returns its full width, or 0 if loading failed.
        /// </summary>
        public int getImageCutWidth(int imgIndex, bool isMeshImg)
        {
            createImage(imgIndex, isMeshImg);
            Image img = getImage(imgIndex, false, isMeshImg);
            return img == null ? 0 : img.getWidth();
        }

        /// <summary>
        /// Reads the cut count as an sbyte, or returns 0 while the image is not loaded.
        /// </summary>
        public int getImageCutTotal(int imgIndex)
        {
            if (resImg[imgIndex] == null)
            {
                return 0;
            }
            int cutTotal = resImgCuts[imgIndex][0];
            return cutTotal;
        }

        /// <summary>
        /// Resetting resImgCanCreate lets images that failed before be tried again. resImgCuts is
        /// kept even when delresImage is true, and is reloaded on the next setup.
        /// </summary>
        public void clearImage(bool delresImage)
        {
            for (int i = 0; i < resImgTotal; i++)
            {
                if (resImg[i] != null)
                {
                    resImg[i].dispose();
                }
                resImg[i] = null;
                resImgCanCreate[i] = true;
            }

            if (delresImage)
            {
                resImg = null;
                resImgCanCreate = null;
                resImgTotal = 0;
            }

            // Runs zero times while bigImgToSmallImgIndexLen is 0; each slot is disposed, its
            // index is set to -1, and the group counter goes back to 0.
            for (int j = 0; j < bigImgToSmallImgIndexLen; j++)
            {
                for (int i = 0; i < bigImgToSmallImgBufferMax[j]; i++)
                {
                    if (otherImages[j][i] != null)
                    {
                        otherImages[j][i].dispose();
                        otherImages[j][i] = null;
                    }
                    otherImageIndexs[j][i] = -1;
                }
                otherImageSelectIndexs[j] = 0;
                if (delresImage)
                {
                    otherImages[j] = null;
                    otherImageIndexs[j] = null;
                }
            }

            if (delresImage)
            {
                otherImageSelectIndexs = null;
                otherImageIndexs = null;
                otherImages = null;

                bigImgToSmallImgIndex = null;
                bigImgToSmallImgBufferMax = null;
                bigImgToSmallImgIndexLen = 0;
            }
        }
    }
}
