namespace BlockConverter
{
    internal sealed partial class AboutHelper
    {
        /// <summary>
        /// The private constructor keeps the class from being created; its members are used
        /// statically, for example ShowAbout.
        /// </summary>
        private AboutHelper()
        {
        }
    }
}
