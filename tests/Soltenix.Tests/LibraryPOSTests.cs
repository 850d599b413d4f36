using System.Linq;
using System.Text;
using _POSLibrary;
using Xunit;

namespace Soltenix.Tests
{
    /// <summary>The terminal's frames: STX, length, transport and presentation headers, fields, ETX, LRC.</summary>
    public class LibraryPOSTests
    {
        // A reply with field 48 (response code "00") and field 01 (authorization "123456"); LRC 0x0F.
        const string Respuesta = "02003536303030303030303030313030303030301C3438000230301C30310006313233343536030F";

        [Fact]
        public void LoadedLRC_Variable_SeparaCabecerasYCampos()
        {
            var pos = new _LibraryPOS();
            pos.LoadedLRC_Variable(Respuesta);

            Assert.True(pos.HasField);
            Assert.Equal("0035", pos._ByteArrayToString(pos.BufferLTrama));
            Assert.Equal("6000000000", Encoding.ASCII.GetString(pos.BufferTransHeader));
            Assert.Equal("1000000", Encoding.ASCII.GetString(pos.BufferPresHeader));
            Assert.Equal(new[] { 48, 1 }, pos.UnpackingFieldName.ToArray());
            Assert.Equal("00", pos._DPackageData_POS(pos.BufferFieldData[0], 48));
            Assert.Equal("123456", pos._DPackageData_POS(pos.BufferFieldData[1], 1));
            // The LRC covers every byte after STX through ETX and equals the frame's own last byte.
            Assert.Equal("15", pos._CalculateLRC());
            Assert.Equal(pos.SeparateLRC(), pos._CalculateLRC());
        }

        [Fact]
        public void LoadedLRC_Variable_SinSeparadorNoTieneCampos()
        {
            // Byte 19 of the variable part is "9", not the separator: the reply has no fields.
            var pos = new _LibraryPOS();
            pos.LoadedLRC_Variable("0200183630303030303030303031303030303030390315");

            Assert.False(pos.HasField);
            Assert.Null(pos.BufferFieldName);
            Assert.Empty(pos.UnpackingFieldName);
            Assert.Equal("21", pos._CalculateLRC());
            Assert.Equal("0018363030303030303030303130303030303039", pos.GetVariable());
        }
    }
}
