/*
 * Turns a recipient address into one display string by filling placeholder tokens in a template.
 * FormatAddresses runs FormatAddress over every address of a distribution and stores each result
 * on that address, changing the bag in place.
 */
using System;
using System.Linq;

namespace Fennorio.CommonComponents.CommonDomain.Helpers
{
    public static class AddressFormatter
    {
        private const string AddressToken = "<!Address!>";
        private const string ZipCodeToken = "<!Zip code!>";
        private const string CityToken = "<!City!>";
        private const string StateToken = "<!State/Prov.!>";
        private const string CountryToken = "<!Country!>";
        /// <summary>
        /// Used when the caller's template is null, empty or whitespace; e.g. Address "1 Main St"
        /// and Zip "12345" give "1 Main St 12345".
        /// </summary>
        private static string DefaultAddressFormat = String.Format("{0} {1}", AddressToken, ZipCodeToken);

        public static void FormatAddresses(BusinessObjects.JobDistributionBag distribution, string addressFormat)
        {
            foreach(var address in distribution.Addresses)
            {
                address.FormattedAddress = FormatAddress(address, addressFormat);
            }
        }

        public static string FormatAddress(BusinessObjects.RecipientAddress address, string addressFormat)
        {
            string formattedAddress = DefaultAddressFormat;
            if(!String.IsNullOrWhiteSpace(addressFormat))
            {
                formattedAddress = addressFormat;
            }
            // Tokens absent from the template are skipped, and a null field simply removes its
            // token.
            formattedAddress = formattedAddress.Replace(AddressToken, address.Address);
            formattedAddress = formattedAddress.Replace(ZipCodeToken, address.Zip);
            formattedAddress = formattedAddress.Replace(CityToken, address.City);
            formattedAddress = formattedAddress.Replace(StateToken, address.State);
            formattedAddress = formattedAddress.Replace(CountryToken, address.Country);
            // When all fields are empty only separators remain, e.g. ", " from a city-and-state
            // template, and that result becomes empty.
            if (!formattedAddress.ToCharArray().Any(c => Char.IsLetterOrDigit(c)))
                formattedAddress = String.Empty;
            return formattedAddress;
        }
    }
}
