// Stand-in for the licensing SDK's CustomerForm (namespace f): only the customer code 001
// reads. No customer data is entered here, so the code stays 0.
namespace f
{
    public static class CustomerForm
    {
        public static int CCode { get; private set; }
    }
}
