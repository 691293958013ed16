/*
 * Base for noun providers. It holds the character sets RFmla.Tokenize uses to start and continue
 * noun names, and leaves resolving a name to the subclass's NounGet.
 */
namespace renlaVio.Domain
{
    public abstract class RFmlaFactory
    {
        public RFmlaFactory(string startChar, string contChar)
        {
            StartChar = startChar;
            ContChar = contChar;
        }

        public string StartChar { get; set; }

        public string ContChar { get; set; }


        public RFmlaTokFunc FuncGet(RFmla fmla, string name, ref RFmla.Error error, ref string strErr)
        {
            return null;
        }

        public abstract RFmlaTokNoun NounGet(string name, ref RFmla.Error error, ref string strErr);

    }
}
