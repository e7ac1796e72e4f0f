// Stand-in of Unity's Localization package (UnityEngine.Localization: Locale;
// UnityEngine.Localization.Settings: LocalizationSettings). It cannot be had here: a Locale is a
// named asset, and a change of the selected one prints one line.
using StandIn;

namespace UnityEngine.Localization
{
    public class Locale : ScriptableObject { }
}

namespace UnityEngine.Localization.Settings
{
    public static class LocalizationSettings
    {
        private static Locale selected;

        public static Locale SelectedLocale
        {
            get => selected;
            set
            {
                if (selected == value) return;
                selected = value;
                Host.Log("[locale] " + (value is null ? "none" : value.name));
            }
        }

        internal static void Reset() => selected = null;
    }
}
