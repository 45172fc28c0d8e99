/*
 * Record of a banner ad event holding its event name, cargo table and BannerSize. All three are
 * set once in the constructor.
 */
using System.Collections;

namespace Evsarix.BannerAd {
    public class BannerAdEvent
        {

                /// <summary>
                /// The @ prefix lets the parameter use the C# keyword event as its name.
                /// </summary>
                public BannerAdEvent (string @event, Hashtable cargo, BannerSize bannerSize)
                {
                        Event = @event;
                        Cargo = cargo;
                        BannerSize = bannerSize;
                }

                public string Event { get; private set; }

                public Hashtable Cargo { get; private set; }

                public BannerSize BannerSize { get; private set; }

                public override string ToString ()
                {
                        string format = "[BannerAdEvent: Event={0}, Cargo={1}, BannerSize={2}]";
                        return string.Format (format, Event, Cargo, this.BannerSize);
                }
        }
}
