using System;
using System.Xml.Linq;
using Mivorio.Empresarial.BD.Tabelas;

namespace Mivorio.Empresarial.Negocios.Faturamento.NFCom
{
    public partial class NFComunicacaoServico
    {
        #region Trechos de XML do IBSCBS

        /// <summary>
        /// Returns the municipal gRed element, or null when neither condition holds; a null child
        /// is dropped by LINQ to XML, so callers can add the result unconditionally.
        /// </summary>
        XElement PreencheDadosGRedIbsMunicipal(NotaFiscalItens item, dynamic dados)
        {
            // Number format assumes a pt-BR culture, where N2 gives "1.234,56"; removing dots and
            // swapping the comma yields "1234.56".
            if (item.CodigoCstIbsCbs == "200" || utilizaTagsComprasGovernamentais)//Se estiver com a reducao na aliquota, essa tag será montada com base no item
                return new XElement(nameSpace + "gRed",
                        new XElement(nameSpace + "pRedAliq", dados.AliquotaReducao?.ToString("N2").Replace(".", "").Replace(",", ".")),
                        new XElement(nameSpace + "pAliqEfet", dados.AliquotaEfetiva?.ToString("N2").Replace(".", "").Replace(",", ".")));

            return null;
        }
        #endregion
    }
}
