// Stand-in for the ThoughtWorks QR code encoder, which no package registry serves: only the
// members WeChatPc calls. The encoding itself is handed on to the QRCoder package.
using System.Drawing;
using System.IO;
using System.Text;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE { BYTE }

        // Declared in the order of QRCoder's ECCLevel, so one casts to the other.
        public enum ERROR_CORRECTION { L, M, Q, H }

        public ENCODE_MODE QRCodeEncodeMode { get; set; }
        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; }
        public int QRCodeScale { get; set; }
        public int QRCodeVersion { get; set; }

        public Bitmap Encode(string content, Encoding encoding)
        {
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content, (QRCodeGenerator.ECCLevel)QRCodeErrorCorrect,
                       encoding.CodePage == Encoding.UTF8.CodePage, false, QRCodeGenerator.EciMode.Default, QRCodeVersion))
            {
                byte[] png = new PngByteQRCode(data).GetGraphic(QRCodeScale);
                // The bitmap reads from the stream for as long as it lives, so the stream stays open.
                return new Bitmap(new MemoryStream(png));
            }
        }
    }
}
