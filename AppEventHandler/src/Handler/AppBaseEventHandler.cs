/*
 * Prepares the database for the Prepare event. It initializes the database factory and runs all
 * schema updates when the stored version differs from the expected one. It then checks the version
 * again and, if asked, seeds sample data.
 */
using System;
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using AppResource;
using Service;

namespace AppEventHandler.Handler
{
    public class AppBaseEventHandler: IGenericEventHandler<IGenericEvent>
    {
      
        public IAppMainService appService { get; set; }
        public IDbService dbService { get; set; }

        public IMyEventService meService { get; set; }

        
      

        public EventResult execute(IGenericEvent Event)
        {
            AppBaseEvent evnt = Event as AppBaseEvent;
            AppBaseEventResult result = new AppBaseEventResult(EventResult.Result);

            if(Event.getName().Equals(AppBaseEvent.Prepare))
            {
                try
                {
                    appService.InitDbFactory();

                    string currentDb = appService.getDbVersion();
                    if (!currentDb.Equals(evnt.ExpectedDbVersion))
                    {
                        dbService.updateAll();
                    }

                    // The version is read a second time because updateAll may still leave the
                    // database at another version; the mismatch is thrown so that it lands in the
                    // catch below.
                    string dbAfterUpdate = appService.getDbVersion();
                    if (!dbAfterUpdate.Equals(evnt.ExpectedDbVersion))
                    {
                        throw new Exception(string.Format(SchedulerResource.Err_DbVerMismatch,
                            evnt.ExpectedDbVersion, dbAfterUpdate));
                    }

                    if (evnt.createSampleData)
                    {
                        appService.PrepareData();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the steps above, the mismatch included, becomes a Fault whose
                    // Msg is the exception text, so Prepare reports errors through the result
                    // instead of throwing.
                    result = new AppBaseEventResult(EventResult.Fault);
                    result.Msg = ex.Message;
                }
            }

            return result;
        }
    }
}
