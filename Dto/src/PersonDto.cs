/*
 * Holds the personal fields shared by ClientDto and any other subclass: first and last name,
 * gender, birth date and title. These sit on top of TrackableDto's tracking fields and Id.
 * BirthDate is plain text, so no date parsing or validation happens here. An unset Gender holds
 * the enum's zero value.
 */
using System;
using AppResource;
using Common;
namespace Dto
{
    [Serializable]
    public class PersonDto : TrackableDto
    {
        //base person
        private String _firstName;
        private String _lastName;
        private Gender _gender;
        private String _birthDate;
        private String _title;

        public String FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }
        public String LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }
        public Gender Gender
        {
            get { return _gender; }
            set { _gender = value; }
        }
        public String BirthDate
        {
            get { return _birthDate; }
            set { _birthDate = value; }
        }
        public String Title
        {
            get { return _title; }
            set { _title = value; }
        }

    }
 
}
