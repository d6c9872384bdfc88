namespace NORTATRO.PELDEZA.Client.BFL
{
    /// <summary>
    /// 医生维护业务
    /// </summary>
    public class DoctorMaintainBFL
    {
    }
}
