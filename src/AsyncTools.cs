namespace Fenratro
{
    public static class AsyncTools
    {
        /// <summary>
        /// Makes a number of seconds awaitable: await 0.5f resumes after half a second of game
        /// time.
        /// </summary>
        public static FloatAwaiter GetAwaiter(this float seconds)
        {
            return new FloatAwaiter(seconds);
        }
    }
}
