/*
 * Base entity for people, with names, gender, birth date as text and title, plus inherited Id and
 * audit fields; Client extends it.
 */
using System;
using Common;

namespace Dao
{
    public class Person : Generic.Trackable
    {
        public virtual String FirstName { get; set; }
        public virtual String LastName { get; set; }

        public virtual Gender Gender { get; set; }
        public virtual String BirthDate { get; set; }
        public virtual String Title { get; set; }


    }
}
