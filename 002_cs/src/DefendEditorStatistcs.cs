//防守编辑统计
public class DefendEditorStatistcs : BaseStatistcs
{
//    dtEventTime        string    24    datetime    事件时间（服务器时间）
//iUin	        int	8		玩家id
//iUserName	string	16		玩家姓名
//iRoleLevel	int	4		玩家等级
//iBy_Type	int	2		加入编队英雄类型

    public string dtEventTime;

    public string iRoleLevel;

    public string iByType;
    
}
