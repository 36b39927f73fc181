/*
 * Wraps a DECODER_TYPE so a combo box lists it by its enum name through ToString, while
 * GetComboType hands back the underlying value.
 */
namespace VMM
{
    using CommonLib;

    public class DecoderTypeComboItem
    {
        private DECODER_TYPE m_decoderType;

        public DecoderTypeComboItem(DECODER_TYPE decoderType)
        {
            this.m_decoderType = decoderType;
        }

        public DECODER_TYPE GetComboType()
        {
            return this.m_decoderType;
        }

        public override string ToString()
        {
            return this.m_decoderType.ToString();
        }
    }
}
