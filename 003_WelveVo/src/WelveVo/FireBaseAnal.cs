/*
 * Sends analytics events to Firebase Analytics. Event packs string attributes and float metrics
 * into an Android Bundle and logs it under the given name. LoadScene and Purchase each build a
 * one-entry attribute dictionary and route it through Event. The FirebaseAnalytics instance is
 * fetched once from the context given to the constructor and reused for each event.
 */
using Firebase.Analytics;
using Moon.Framework.Platform.Analytics;
using System.Collections.Generic;

namespace WelveVo
{
    public class FireBaseAnal : IAnalytics
    {
        private FirebaseAnalytics _firebaseAnalytics;

        public FireBaseAnal(Android.Content.Context context)
        {
            _firebaseAnalytics = FirebaseAnalytics.GetInstance(context);
        }

        public void Event(string name, Dictionary<string, string> attributes = null, Dictionary<string, float> metrics = null)
        {
            Android.OS.Bundle bundle = new Android.OS.Bundle();
            if (attributes != null)
            {
                foreach (KeyValuePair<string, string> entry in attributes)
                {
                    bundle.PutString(entry.Key, entry.Value);
                }
            }

            // Metrics are written after attributes into the same bundle, so a metric key equal to
            // an attribute key overwrites that attribute.
            if (metrics != null)
            {
                foreach (KeyValuePair<string, float> entry in metrics)
                {
                    bundle.PutFloat(entry.Key, entry.Value);
                }
            }

            _firebaseAnalytics.LogEvent(name, bundle);
        }

        public void LoadScene(string name)
        {
            string nameNode = "scene_name";
            string eventNode = "load_scene";
            Event(eventNode, new Dictionary<string, string> { { nameNode, name } });
        }

        public void Purchase(string currency, float price, string productId)
        {
            string nameNode = "product_id";
            string eventNode = "purchase";
            Event(eventNode, new Dictionary<string, string> { { nameNode, productId } });
        }
    }
}
