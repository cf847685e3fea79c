// Stand-in for UnityEngine.EventSystems.EventSystem: the current selection and raycasts through the raycasters.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static EventSystem currentSystem;
        GameObject selected;

        public static EventSystem current
        {
            get
            {
                if (currentSystem != null && currentSystem.isActiveAndEnabled) return currentSystem;
                foreach (Object o in Engine.LiveObjects(typeof(EventSystem)))
                    if (o is EventSystem es && es.enabled) return currentSystem = es;
                return null;
            }
            set => currentSystem = value;
        }
        public bool alreadySelecting { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));
        public void SetSelectedGameObject(GameObject newSelected, BaseEventData pointer)
        {
            // A reentrant call returns silently in this stub, whereas Unity logs an error before
            // returning.
            if (alreadySelecting || newSelected == selected) return;
            alreadySelecting = true;
            ExecuteEvents.Execute(selected, pointer, ExecuteEvents.deselectHandler);
            selected = newSelected;
            ExecuteEvents.Execute(selected, pointer, ExecuteEvents.selectHandler);
            alreadySelecting = false;
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            // The results are left in raycaster order here. Unity sorts them afterwards by
            // raycaster and hit order.
            foreach (Object o in Engine.LiveObjects(typeof(BaseRaycaster)))
                if (o is BaseRaycaster r && r.IsActive()) r.Raycast(eventData, raycastResults);
        }
    }
}
