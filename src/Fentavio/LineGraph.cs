/*
 * An empty class whose only member is a constructor that does nothing.
 */
namespace Fentavio
{
    class LineGraph
    {
        public LineGraph()
        {
        }
    }
}
