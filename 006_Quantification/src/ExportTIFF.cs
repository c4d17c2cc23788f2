/*
 * Declares an empty export class whose constructor does nothing.
 */
using CommonDataStructures;


namespace Quantification
{
    public class ExportTiff
    {
        public ExportTiff()
        { }
    }
}
