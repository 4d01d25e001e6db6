// Stands in for the HASP licence key API (Aladdin.HASP): no key is ever found, so every login is refused.
namespace Aladdin.HASP
{
    public enum HaspStatus
    {
        StatusOk,
        HaspNotFound,
        NotLoggedIn
    }

    public class HaspFeature
    {
        private int m_Feature;

        private HaspFeature(int Feature)
        {
            m_Feature = Feature;
        }

        public static HaspFeature FromFeature(int Feature)
        {
            return new HaspFeature(Feature);
        }
    }

    public class Hasp
    {
        private HaspFeature m_Feature;

        public Hasp(HaspFeature Feature)
        {
            m_Feature = Feature;
        }

        public HaspStatus Login(string VendorCode)
        {
            return HaspStatus.HaspNotFound;
        }

        public HaspStatus Logout()
        {
            return HaspStatus.NotLoggedIn;
        }
    }
}
