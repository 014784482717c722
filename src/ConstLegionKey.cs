/**
 *军团
 */
public class ConstLegionKey
{
//未选择
	public  const int P_NONE=0;
//申请加入
	public const int P_PROPOSER=1;
//成员
	public const int P_NORMAL=2;
//本团团长
	public const int P_WU=3;
//本团副团长
	public const int P_BAI=4;
//本团千师长
	public const int P_QIAN=5;
//本团营长
	public const int P_YING=6;
//本团杜长
	public const int P_DU=7;
//本团
	public const int P_TUAN=8;
}
