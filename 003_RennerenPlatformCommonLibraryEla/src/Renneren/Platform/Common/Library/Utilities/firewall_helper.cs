/*
 * Declares a public class whose only member is an empty constructor.
 */
namespace Renneren.Platform.Common.Library.Utilities

{
    public class firewall_helper

    {

        public firewall_helper() {}

    }



}
