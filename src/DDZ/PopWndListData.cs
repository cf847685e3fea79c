/*
 * Wraps one list, popwndList, which stays null until assigned.
 */
using System.Collections.Generic;

namespace DDZ;

public class PopWndListData
{
	public List<ChargeRebatePopWindData> popwndList;
}
