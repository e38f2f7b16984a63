<DnaLibrary Name="Brivovo.Renmevio.Excel" Language="CS" RuntimeVersion="v4.0">
  <Reference Path="{$BIN}\Brivovo.Renmevio.Excel.BLL.dll" />
<![CDATA[
using ExcelDna.Integration;
using Brivovo.Renmevio.Excel.BLL.Functions;

public static class {$ClassName}
{
{$Functions}
}
]]>
</DnaLibrary>
