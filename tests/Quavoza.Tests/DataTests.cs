using System;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using quavoza;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quavoza.Tests
{
    /// <summary>The data-table store and the gzip readers that the game loads its data through.</summary>
    public class DataTests
    {
        [Fact]
        public void TablesWrittenByYXConversionAreReadBackBySlot()
        {
            string root = Path.Combine(Path.GetTempPath(), "quavoza-tables-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "MyBytes"));
            EngineHost.ResourcesPath = root;
            Vector tables = new Vector();
            tables.addElement(new string[] { "zero", "一", "two" });
            tables.addElement(new int[] { 5, -7, 1 << 20 });
            tables.addElement(new sbyte[][] { new sbyte[] { 1, 2 }, new sbyte[] { -3 } });
            int[] sortIndex = null, posIndex = null;
            File.WriteAllBytes(Path.Combine(root, "MyBytes", "yxvar.dat.bytes"),
                YXConversion.saveArrayToByteArray(tables, new int[] { 9, 44, 51 }, ref sortIndex, ref posIndex));
            mvs.initYxVarSize();
            mvs.delObject(new int[] { 9, 44, 51 }, 3);

            Assert.Equal(new int[] { 5, -7, 1 << 20 }, (int[])mvs.getYXVar(44));
            Assert.Equal("一", mvs.getPublicChar(1));
            Assert.Equal(-7, mvs.getPublicSet(1));
            sbyte[][] cuts = (sbyte[][])mvs.getYXVar(51);
            Assert.Equal(new sbyte[] { -3 }, cuts[1]);
            Assert.Null(YXConversion.loadArrayFromByteArray(10));
            mvs.delObject(new int[] { 9, 44, 51 }, 3);
        }

        static byte[] Gzip(byte[] data)
        {
            MemoryStream ms = new MemoryStream();
            using (GZipOutputStream gz = new GZipOutputStream(ms)) gz.Write(data, 0, data.Length);
            return ms.ToArray();
        }

        [Fact]
        public void GzipReadersInflateWhatSharpZipLibAndTheWriterCompressed()
        {
            byte[] plain = new byte[3000];
            for (int i = 0; i < plain.Length; i++) plain[i] = (byte)(i * 7 % 13 + (i / 300));
            Assert.Equal(plain, GZIP.decode(Gzip(plain)));
            Assert.Equal(plain, GZIP.decode(YXConversion.zipData(plain)));

            // BrewGameGzip: a flag byte (1 = gzip) then the payload, read big-endian.
            byte[] record = { 0, 0, 1, 2, 0, 3, (byte)'a', (byte)'b', (byte)'c', 0xff, 0xfe };
            byte[] packed = Gzip(record);
            byte[] file = new byte[packed.Length + 1];
            file[0] = 1;
            Array.Copy(packed, 0, file, 1, packed.Length);
            BrewGameGzip bg = new BrewGameGzip();
            bg.start(file);
            Assert.Equal(258, bg.readInt());
            Assert.Equal("abc", bg.readUTF());
            Assert.Equal((short)-2, bg.readShort());

            InputStream ins = new InputStream(record);
            Assert.Equal(258, ins.readInt());
            Assert.Equal("abc", ins.readUTF());
        }

        // The table store's batch load (as Menu.init1 asks for its records): a slot missing from the file leaves only its
        // own result empty; the records found are read at their offsets, in the file and in an in-memory table set.
        [Fact]
        public void BatchLoadWithAMissingSlotStillReadsTheSlotsFound()
        {
            string root = Path.Combine(Path.GetTempPath(), "quavoza-tables-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "MyBytes"));
            EngineHost.ResourcesPath = root;
            Vector tables = new Vector();
            tables.addElement(new int[] { 1, 2 });
            tables.addElement(new string[] { "menu" });
            tables.addElement(new int[] { 7 });
            int[] slots = { 3, 4, 5, 9 };
            int[] sortIndex = null, posIndex = null;
            byte[] file = YXConversion.saveArrayToByteArray(tables, new int[] { 3, 4, 5 }, ref sortIndex, ref posIndex);
            File.WriteAllBytes(Path.Combine(root, "MyBytes", "yxvar.dat.bytes"), file);
            mvs.initYxVarSize();
            mvs.delObject(slots, slots.Length);

            object[] got = new object[3];
            Assert.True(mvs.loadObject(new int[] { 3, 9, 5 }, 3, got, ref sortIndex, ref posIndex));
            Assert.Equal(new int[] { 1, 2 }, (int[])got[0]);
            Assert.Null(got[1]);
            Assert.Equal(new int[] { 7 }, (int[])got[2]);
            Vector back = mvs.getDatas(file, new int[] { 4, 9, 5 });
            Assert.Equal(new string[] { "menu" }, (string[])back.elementAt(0));
            Assert.Equal(new int[] { 7 }, (int[])back.elementAt(2));
            mvs.delObject(slots, slots.Length);
        }

        // GZIP.decode on a dynamic block whose code-length run goes on from the literal/length lengths into the
        // distance lengths, as zopfli writes it (this stream: zopfli 1.0.3 on the text below).
        [Fact]
        public void GzipInflatesACodeLengthRunAcrossTheDistanceLengths()
        {
            byte[] packed = Convert.FromBase64String(
                "H4sIAAAAAAACA2VPhRWEUAxbpaOd+/Fdp+flheJO2tgn/W0Qk+9egvXveJf/2Up83eVmnvIwVWFAF2/KIC69r19SdOd37g3EaebN+QYcpGVOK2oAWMvxm0Q8oEyMTyipGu7NbOmAEXJoaL4Wwi4MFMkDdtRcVyWAbCNPoHf6MwEAAA==");
            string text = "jumps over sprite map the dog fox sprite the brown quick over dog fox lazy map quick road fox the fox lazy "
                + "jumps brown lazy brown quick brown road road dog brown brown the the fox fox brown brown jumps over fox map "
                + "sprite sprite fox brown fox lazy jumps the over lazy brown brown jumps quick over jumps road";
            MemoryStream plain = new MemoryStream();
            using (System.IO.Compression.GZipStream gz = new System.IO.Compression.GZipStream(new MemoryStream(packed),
                System.IO.Compression.CompressionMode.Decompress)) gz.CopyTo(plain);
            Assert.Equal(text, System.Text.Encoding.ASCII.GetString(plain.ToArray()));
            Assert.Equal(plain.ToArray(), GZIP.decode(packed));
        }
    }
}
