using System.IO;

namespace quavoza
{
    /// <summary>
    /// The counterpart of InputStream: bytes collect in memory; a stream made with a path writes
    /// them to that file on close. A path starting with "persistentDataPath/" is resolved as
    /// InputStream resolves it (yxpublic.getPath with RW_FILE); any other path is used as given.
    /// </summary>
    public class OutputStream
    {
        private MemoryStream m_Stream = new MemoryStream();
        private string filePath;

        public OutputStream()
        {
        }

        public OutputStream(string path)
        {
            filePath = path.StartsWith(yxpublic.persistentDataPath) ? yxpublic.getPath(path, (int)yxpublic.FolderType.RW_FILE) : path;
        }

        public void write(byte[] bytes)
        {
            m_Stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Writes the low 8 bits of b, as java.io.OutputStream does.</summary>
        public void write(int b)
        {
            m_Stream.WriteByte((byte)b);
        }

        public byte[] toByteArray()
        {
            return m_Stream.ToArray();
        }

        public void Close()
        {
            if (m_Stream == null)
            {
                return;
            }
            if (filePath != null)
            {
                string dir = Path.GetDirectoryName(filePath);
                if (!string.IsNullOrEmpty(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                File.WriteAllBytes(filePath, m_Stream.ToArray());
            }
            m_Stream.Close();
            m_Stream = null;
        }

        public void close()
        {
            Close();
        }
    }
}
