namespace Intel.STC.Api
{
    /// <summary>
    /// The person behind a session.
    /// </summary>
    public class STCUser
    {
        public string Name { get; set; }

        internal STCUser(string name)
        {
            Name = name;
        }
    }
}
