/*
 * Implements IListener with only an empty constructor, adding no behaviour.
 */
using CCDPDeviceRefDll;

namespace LordaNix.popup
{


    public class NotifyListener : IListener
    {


        public NotifyListener()
        {
        }


    }
}
