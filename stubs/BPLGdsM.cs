// Stand-in for the shipped build's table of hidden strings. It decodes nothing: each string is
// handed back as it was given, so the keywords that it hides stay hidden.
namespace BPLGdsM
{
    public class g
    {
        public static string AGHB35ruP7vGCVuVH(string value)
        {
            return value;
        }
    }
}
