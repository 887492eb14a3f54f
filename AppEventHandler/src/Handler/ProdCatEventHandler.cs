/*
 * Routes product category events by name to the category service. Reads of all, one, child and
 * root categories fill ProdCats or ProdCat. Moves, renames, removals, locks and unlocks run for
 * their side effects. Adding a category is the only write that returns data, the new category's id
 * in CatId. GetCatById, GetServiceRootCat and GetProdRootCat all write ProdCat, while GetAllCats
 * and GetChildCats both write ProdCats.
 */
using System;
using Service;
using AppEvent.Event;
using AppEvent.Result;

namespace AppEventHandler.Handler
{
    public class ProdCatEventHandler : AppEventHandler.Base.IGenericEventHandler<IGenericEvent>
    {
        public IProdCatService prodCatService { get; set; }
        public EventResult execute(IGenericEvent Event)
        {
            ProdCatEvent evnt = Event as ProdCatEvent;
            ProdCatEventResult result = new ProdCatEventResult(EventResult.Result);
            if (Event.getName().Equals(ProdCatEvent.GetAllCats))
            {
                result.ProdCats = prodCatService.getAllCats();
            }
            if(Event.getName().Equals(ProdCatEvent.GetCatById))
            {
                result.ProdCat = prodCatService.getCatById(evnt.CatId);
            }
            if (Event.getName().Equals(ProdCatEvent.GetChildCats))
            {
                result.ProdCats = prodCatService.getChildCats(evnt.CatId);
            }
            if (Event.getName().Equals(ProdCatEvent.MoveCatById))
            {
                prodCatService.MoveCat(evnt.CatId, evnt.DestCatId, evnt.Op);
            }
            // Moving products takes the source and destination category ids along with the product
            // ids, and unlike the category move it is not passed the operator.
            if (Event.getName().Equals(ProdCatEvent.MoveProdsToCat))
            {
                prodCatService.moveProdsToCat(evnt.ProdIds,evnt.SourceCatId,evnt.DestCatId);
            }

            if (Event.getName().Equals(ProdCatEvent.RemoveCatById))
            {
                prodCatService.RemoveCat(evnt.CatId);
            }

            if(Event.getName().Equals(ProdCatEvent.UpdateCat))
            {
                prodCatService.updateCat(evnt.CatId, evnt.Name, evnt.Code, evnt.Op);
            }

            if(Event.getName().Equals(ProdCatEvent.AddCat))
            {
               // AddNewCat is given ParentId as the parent for the new category, and its returned
               // id is stored in CatId for the caller.
               result.CatId = prodCatService.AddNewCat(evnt.Name, evnt.Code,evnt.ParentId, evnt.Op);
            }
            if(Event.getName().Equals(ProdCatEvent.GetServiceRootCat))
            {
                result.ProdCat = prodCatService.getServiceRootCat();
            }
            if(Event.getName().Equals(ProdCatEvent.GetProdRootCat))
            {
                result.ProdCat = prodCatService.getRegularProdRootCat();
            }
            if(Event.getName().Equals(ProdCatEvent.LockCatById))
            {
                prodCatService.lockCatById(evnt.CatId, evnt.Op);
            }

            if(Event.getName().Equals(ProdCatEvent.UnLockCatById))
            {
                prodCatService.unlockCatById(evnt.CatId, evnt.Op);
            }
            return result;
        }
    }
}
