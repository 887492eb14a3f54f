/*
 * Holds the inputs for one role operation, chosen by passing one of the static names to the
 * constructor. A role id or an AppRoleDto carries what the operation needs. The overrides create
 * RoleEventResult objects named for success or fault.
 */
using Dto;
using System;

namespace AppEvent.Event {
    [Serializable]
    public class RoleEvent : BaseEvent {

        public static String GetAllPermissions = "RoleEvent.GetAllPermissions";
        public static String DeleteRole = "RoleEvent.DeleteRole";
        public static String DisableRole = "RoleEvent.DisableRole";
        public static String GetAllRoles = "RoleEvent.GetAllRoles";
        public static String EnableRole = "RoleEvent.EnableRole";
        public static String CreateOrUpdateRole = "RoleEvent.CreateOrUpdateRole";

        public RoleEvent(String eventName) : base(eventName) { }

        public String RoleId { get; set; }

        public AppRoleDto Role { get; set; }

        public override EventResult FaultResult()
        {
            return new AppEvent.Result.RoleEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new AppEvent.Result.RoleEventResult(EventResult.Result);
        }

        override public String[] getAsyncEvents()
        {
            // Lists four of the six declared names; DeleteRole and CreateOrUpdateRole are the ones
            // left out.
            return new String[] {
                GetAllPermissions, 
                DisableRole, 
                GetAllRoles, 
                EnableRole}; 
        }
    }
}
