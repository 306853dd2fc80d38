/*
 * Builds one UI row per part type from a hidden template row, with next and previous buttons to
 * cycle that type's part. Each press wraps the index within that type's part list and writes the
 * chosen part name into the vehicle parameters. It then rebuilds the player's vehicle instance and
 * refreshes the row label and the stats meter.
 */
using System.Collections.Generic;
using UnityEngine;

public class PartsSwitcher : MonoBehaviour 
{
    [SerializeField]
    private RectTransform m_rowPrefab;

    private List<PartRow> m_partRows = new List<PartRow>();

    private VehicleParameter m_vp;
    private VehicleParameterMeter m_vpMeter;

    private bool m_initialized;

    private PartsSwitcherRow CreateRow(string titleKey)
    {
        // The clone is placed beside the template under the same parent and activated, because
        // Setup deactivates the template itself.
        RectTransform newRow = Instantiate(m_rowPrefab);
        newRow.name = titleKey + "_partSelection";
        newRow.SetParent(m_rowPrefab.transform.parent, false);
        newRow.gameObject.SetActive(true);

        PartsSwitcherRow partRow = newRow.GetComponent<PartsSwitcherRow>();
        partRow.Initialize(titleKey);

        return partRow;
    }



	public void Setup(VehicleParameterMeter vpMeter, VehicleParameter vp) 
    {
        m_rowPrefab.gameObject.SetActive(false);

        m_vp = vp;
        m_vpMeter = vpMeter;

        // Rows are created only on the first Setup; later calls just swap the parameter object and
        // meter that the button handlers write to.
        if (!m_initialized)
        {
            //Create all the rows
            for (int i = 0; i < Database.PartTypeCount; ++i)
            {
                PartRow newRow = new PartRow();
                newRow.row = CreateRow(Database.PartTypes[i]);

                newRow.partTypeIndex = i;
                PartList pl = Database.PartLists(newRow.partTypeIndex);
                newRow.partIndex = pl.GetIndex(vp.GetPart(i));

                // Copying i gives each lambda its own type index; a for-loop variable is shared by
                // all closures and would end as PartTypeCount.
                int typeIndex = i;

                newRow.row.OnNextButton = () => OnSwitchButton(newRow, typeIndex, +1);
                newRow.row.OnPrevButton = () => OnSwitchButton(newRow, typeIndex, -1);
                newRow.row.UpdatePartName(vp.GetPart(i));

                m_partRows.Add(newRow);
            }

            m_initialized = true;
        }

        m_vpMeter.UpdateGraphics(m_vp);
    }


    private void OnSwitchButton(PartRow pr, int typeIndex, int offset)
    {
        pr.partIndex += offset;
        // Wrap-around: with 5 parts, index 4 plus 1 becomes 0 and index 0 minus 1 becomes 4.
        if (pr.partIndex >= Database.PartLists(pr.partTypeIndex).Count)
        {
            pr.partIndex = 0;
        }
        else if (pr.partIndex < 0)
        {
            pr.partIndex = Database.PartLists(pr.partTypeIndex).Count - 1;
        }

        string partkey = Database.PartLists(pr.partTypeIndex).GetByIndex(pr.partIndex).name;

        m_vp.SetPart(typeIndex, partkey);

        PlayerManager.player.CreateOrUpdateInstance(false);

        pr.row.UpdatePartName(partkey);
        m_vpMeter.UpdateGraphics(m_vp);
    }

    private class PartRow
    {
        public PartsSwitcherRow row;

        public int partTypeIndex;
        public int partIndex;
    }
}
