/*
 * Maps an activity interface type to a new concrete implementation; it recognises only
 * IMediaActivities and ITenCentMailActivities.
 */
namespace mireTec.Services.Cloud
{
    public static class ActivitiesFactory
    {
        public static TActivity A<TActivity>() where TActivity : IActivities
        {
            var expectedType = typeof (TActivity);
            IActivities activities = null;

            if (expectedType == typeof (IMediaActivities))
            {
                activities = new MediaActivities();
            }

            if (expectedType == typeof (ITenCentMailActivities))
            {
                activities = new TenCentMailActivities();
            }

            // For any other type argument activities stays null, so a reference-type cast returns
            // null.
            return (TActivity) activities;
        }
    }
}
