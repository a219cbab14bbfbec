/*
 * An empty class with only a parameterless public constructor.
 */
namespace BlockConverter
{
    public sealed class ReportSettings
    {
        public ReportSettings()
        {
        }
    }
}
