/// <summary>
/// Holds one shared Achievement for each of two PluginsConfiguration achievements, NewCar and
/// Truck; calling Achieve on either unlocks its achievement through
/// GooglePlayServicesController.Instance.
/// </summary>
public class AchievementsManager
{
    public class Achievement
    {
        PluginsConfiguration.Achievements achievement;

        public Achievement(PluginsConfiguration.Achievements achievement)
        {
            this.achievement = achievement;
        }

        public void Achieve()
        {
            GooglePlayServicesController.Instance.UnlockAchievement(achievement);
        }
    }

    public static Achievement NewCar = new Achievement(PluginsConfiguration.Achievements.NewCar);
    public static Achievement Truck = new Achievement(PluginsConfiguration.Achievements.Truck);
}
