/*
 * Names the two products; Centro is 0 and CSpeech is 1.
 */
namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    public enum ProductsEnum { Centro, CSpeech };
}
