/*
 * Immutable key/value pair for analytics events. ToString gives "key=value", so key "level" with
 * value 3 gives "level=3".
 */
namespace CalsaLio.API
{
    public class AnalyticsParamData
    {
        public readonly string key;
        public readonly object value;

        public AnalyticsParamData(string key, object value)
        {
            this.key = key;
            this.value = value;
        }

        public override string ToString()
        {
            return key + "=" + value;
        }
    }
}
