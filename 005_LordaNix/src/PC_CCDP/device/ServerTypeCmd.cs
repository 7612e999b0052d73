/*
 * Integer server command codes, each given an explicit value, so the numbering has gaps and
 * declaration order does not fix any value.
 */
namespace LordaNix.PC_CCDP.device
{ 
	public enum ServerTypeCmd
    {
        /// <summary>
        /// At value 0, ServerTypeLogin is also what an uninitialized ServerTypeCmd field holds.
        /// </summary>
        ServerTypeLogin = 0,
        ServerTypeDeductPointFix=1,
        ServerTypeAuthorPoint=2,
        ServerTypeFunctionStart = 3,
        ServerTypeFunctionResult=4,
        ServerTypeStatusLog=5,
        ServerTypeUserLog=6,
        ServerTypeQuit=7,
        ServerTypeDownloadFile =8,
        ServerTypeBmwEProgram = 15,
        ServerTypeBmwFProgram = 17,
        ServerTypeReadAuthorPoint = 19,
        ServerTypeInlinneUsers = 21,
        ServerTypeStmFile = 22,
        ServerTypeBmwFSetCode = 23,
        ServerTypeBmwESetCode = 44,
        ServerTypeNetTest = 99,
        ServerTypeSimpleDiagnosis1 = 100,
        ServerTypeSimpleDiagnosis2 = 101,
        ServerTypeExpertDiagnosis1 = 102,
        ServerTypeExpertDiagnosis2 = 103,
        ServerTypeExpertDiagnosisTmp = 400,
        BmwFSetcodePersonal = 500,
        ServerTypeNewMaintaince = 600,
        ServerTypeSpecialFunction = 601,                     //保留特种功能
        ServerTypeChangeServer = 1000,                       //动态服务器切换
        ServerTypeQueryCarType = 1001,
        ServerTypeQueryCarFunction = 1002,                   //查询车型和功能菜单树

        ServerTypeAntiSteel = 1011,


        ServerTypeServerItem = 2000,
        /// <summary>
        /// Although declared last, its value of 10 places it numerically between
        /// ServerTypeDownloadFile (8) and ServerTypeBmwEProgram (15).
        /// </summary>
        ServerTypeDeviceAuthor=10,                            //机具授权
    }
    
}
