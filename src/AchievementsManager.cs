public class AchievementsManager
{
    public class Achievement
    {
        PluginsConfiguration.Achievements achievement;

        public Achievement(PluginsConfiguration.Achievements achievement)
        {
            this.achievement = achievement;
        }

        /// <summary>
        /// Unlocks the achievement once; later calls do nothing.
        /// </summary>
        public void Achieve()
        {
            string key = "achievement_" + achievement;
            if (PlayerPrefsX.GetBool(key, false))
            {
                return;
            }
            PlayerPrefsX.SetBool(key, true);
            SingletonBehaviour<GooglePlayServicesController>.Instance.UnlockAchievement(achievement);
        }
    }

    public static Achievement NewCar = new Achievement(PluginsConfiguration.Achievements.NewCar);
    public static Achievement Truck = new Achievement(PluginsConfiguration.Achievements.Truck);
}
