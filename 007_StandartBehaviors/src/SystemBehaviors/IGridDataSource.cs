/*
 * Supplies grid contents by index: a count of entries, plus a main text and a sub text for each
 * index.
 */
namespace StandartBehaviors.SystemBehaviors
{
    public interface IGridDataSource
    {
        int GetCount();

        string GetCellText(int i);

        string GetSubCellText(int i);
    }
}
