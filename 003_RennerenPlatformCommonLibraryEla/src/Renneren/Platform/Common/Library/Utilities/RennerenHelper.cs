/*
 * Declares an internal class with only an empty public constructor.
 */
namespace Renneren.Platform.Common.Library.Utilities
{
    class RennerenHelper
    {

        public RennerenHelper() { }


    }

}
