using Mivorio.Empresarial.BD.Tabelas;
using System;
using System.Xml.Linq;

namespace Mivorio.Empresarial.Negocios.Faturamento.NFCom
{
    public partial class NFComunicacaoServico
    {
        /// <summary>
        /// Builds gRed only for tax situation code 200 or when government-purchase tags are on.
        /// Rates are formatted as N2 with '.' group and ',' decimal separators, e.g. 1234.5 -&gt;
        /// "1.234,50" -&gt; "1234.50".
        /// </summary>
        private System.Xml.Linq.XElement PreencheDadosGRedIbsEstadual(OutrasNotasItens item, dynamic dados)
        {

            if (item.CodigoCstIbsCbs == "200" || this.utilizaTagsComprasGovernamentais)
            {
                return new System.Xml.Linq.XElement(nameSpace + "gRed", new object[]
                {   // Aliquota de Reducao
                    new System.Xml.Linq.XElement(nameSpace + "pRedAliq", dados.AliquotaReducao != null ? dados.AliquotaReducao.ToString("N2").Replace(".", "").Replace(",", ".") : null),
                    // Aliquota Efetiva
                    new System.Xml.Linq.XElement(nameSpace + "pAliqEfet", dados.AliquotaEfetiva != null ? dados.AliquotaEfetiva.ToString("N2").Replace(".", "").Replace(",", ".") : null),
                }
                );
            }
            // LINQ to XML ignores null content, so the parent element simply omits gRed.
            return null;
        }
    }
}
