using System;

namespace Dto
{
    /// <summary>
    /// Serializable copies the auto-property backing fields, so renaming a property breaks
    /// previously serialized data. LastLogin may be null, but LastHeartBeat holds DateTime.MinValue
    /// until set.
    /// </summary>
    [Serializable]
    public class MyUserDto
    {
        /// <summary>
        /// Gets/sets the id.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Gets/sets the ip.
        /// </summary>
        public string Ip { get; set; }
        /// <summary>
        /// Gets/sets the name.
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// Gets/sets the verified flag.
        /// </summary>
        public bool IsVerified { get; set; }
        /// <summary>
        /// Gets/sets the last login time.
        /// </summary>
        public DateTime? LastLogin { get; set; }
        /// <summary>
        /// Gets/sets the token.
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// Gets/sets the last heart beat time.
        /// </summary>
        public DateTime LastHeartBeat {get;set;}
    }
}
