// Stand-in for Be.Windows.Forms.IByteProvider of the Be.Windows.Forms.HexBox library: what the
// program reads of HexBox.ByteProvider (Length, HasChanges) and what HexBox needs to show and edit.
namespace Be.Windows.Forms
{
    public interface IByteProvider
    {
        long Length { get; }

        /// <summary>
        /// True while edits have not been applied.
        /// </summary>
        bool HasChanges();

        byte ReadByte(long index);

        void WriteByte(long index, byte value);
    }
}
