/*
 * Configures the Nancy web host. It sets the JSON size limit, picks a per-thread culture from a
 * flag file and maps views to folders named after the culture, then turns on forms authentication
 * with a user mapper that the container supplies. Both user lookups send an event through an
 * EventController and read the typed result. ValidateUser turns a login into a Guid, and
 * GetUserFromIdentifier turns that Guid back into an identity holding the account and its
 * permission claims.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nancy;
using AppEvent.Event;
using Common.Util;
using Dto;
using AppEventHandler.Base;
using AppEvent.Result;
using Nancy.Authentication.Forms;
using Nancy.Security;
using System.Threading;
using System.Globalization;
using Common;

namespace MyNancy.WebApp
{
    public class MyBootStrapper : DefaultNancyBootstrapper
    {
        private byte[] favicon;

        protected override IRootPathProvider RootPathProvider
        {
            // A new provider is built on every read of this property.
            get { return new CustomRootPathProvider(); }
        }

        protected override void ApplicationStartup(Nancy.TinyIoc.TinyIoCContainer container, Nancy.Bootstrapper.IPipelines pipelines)
        {
            // Lifts the serializer's length cap so that large JSON responses are not rejected.
            Nancy.Json.JsonSettings.MaxJsonLength = int.MaxValue;
            
            if (MyServer.Util.FileUtil.FileExists(AppUtil.AppCnFlagFile))
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(SupportedCulture.ChineseCHS);
            }
            // Culture is per thread, so the flag file is checked again on each view lookup, which
            // may run on a different thread from startup; a culture name of en-US and a view of
            // login give Views/en-US/login.
            this.Conventions.ViewLocationConventions.Add((viewName, model, context) =>
            {
                if (MyServer.Util.FileUtil.FileExists(AppUtil.AppCnFlagFile) 
                    && !Thread.CurrentThread.CurrentCulture.Name.Equals(SupportedCulture.ChineseCHS))
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(SupportedCulture.ChineseCHS);
                }
                return string.Concat("Views/", Thread.CurrentThread.CurrentCulture.Name, "/", viewName);
            }
                );
            base.ApplicationStartup(container, pipelines);

            // UserMapper resolves to the MyUserMapper registered in ConfigureApplicationContainer,
            // and unauthenticated requests are redirected to ~/login.
            var formsAuthConfiguration = new FormsAuthenticationConfiguration
            {
                RedirectUrl = "~/login",
                UserMapper = container.Resolve<IUserMapper>(),
            };
            FormsAuthentication.Enable(pipelines, formsAuthConfiguration);

            
        }
        protected override void ConfigureApplicationContainer(Nancy.TinyIoc.TinyIoCContainer container)
        {
            // AsMultiInstance gives a new object on every resolve, so no mapper or identity
            // instance is shared between resolves.
            container.Register<IUserMapper, MyUserMapper>().AsMultiInstance();
            container.Register<IUserIdentity, MyUserIdentity>().AsMultiInstance();
        }
    }
    public class MyUserIdentity : IUserIdentity
    {
        public IEnumerable<string> Claims { get; set; }
        public String UserName { get; set; }
        public AccountDto Account { get; set; }


    }

    public class MyUserMapper : IUserMapper
    {
        public IUserIdentity GetUserFromIdentifier(Guid identifier, NancyContext context)
        {
            AccountEvent accEvent = new AccountEvent(AccountEvent.FindById);
            // The Guid is turned back into the ShortGuid string form that the account lookup uses,
            // reversing the conversion in ValidateUser.
            accEvent.AccountId = (new ShortGuid(identifier)).ToString();
            AccountEventResult result = (AccountEventResult)(new EventController()).processEvent(accEvent);
            if (result.Success)
            {
                return new MyUserIdentity()
                {
                    UserName = result.Account.Name,
                    Claims = result.Account.PermissionListAsArray,
                    Account = result.Account
                };
            }
            // A null identity leaves the request without a current user.
            return null;
            


        }
        public static Guid? ValidateUser(string username, string password)
        {
            AccessEvent accEvent = new AccessEvent(AccessEvent.Login);
            accEvent.UserName = username;
            accEvent.Pass = password;
            AccessEventResult result = (AccessEventResult)(new EventController()).processEvent(accEvent);
            // The event must succeed and its Data must equal true; any other outcome returns null.
            if (result.Success && result.Data.Equals(true))
            {
                return (new ShortGuid(result.Account.Id)).Guid;
            }
            return null;
        }
    }
}
