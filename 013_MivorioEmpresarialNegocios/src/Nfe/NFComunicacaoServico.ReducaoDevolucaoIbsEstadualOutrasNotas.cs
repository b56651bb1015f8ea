/*
 * Builds XML elements for an item's tax data: a returned-tax value element, and a reduction group
 * that is built only for one code. Numbers go through "N2" formatting, then dots are removed and
 * commas become dots.
 */
using System;
using Mivorio.Empresarial.BD.Tabelas;
using System.Xml.Linq;

namespace Mivorio.Empresarial.Negocios.Nfe
{
	public partial class NFComunicacaoServico
	{
		private XElement PreencheDadosGDevTribIbsEstadual(OutrasNotasItens item, XNamespace nameSpace, dynamic dadosDevolucaoImpostos)
		{
			// A culture that formats as 1.234,50 gives "1234.50".
			return new XElement(nameSpace + "vDevTrib", (dadosDevolucaoImpostos.ValorTributoDevolvido != null) ? dadosDevolucaoImpostos.ValorTributoDevolvido.ToString("N2").Replace(".", "").Replace(",", ".") : null);
		}
		private XElement PreencheDadosGRedIbsEstadual(OutrasNotasItens item, XNamespace nameSpace, dynamic dados)
		{
			if (item.CodigoCstIbsCbs == "200")
			{
				return new XElement(nameSpace + "gRed", new object[]
				{
					new XElement(nameSpace + "pRedAliq", (dados.AliquotaReducao != null) ? dados.AliquotaReducao.ToString("N2").Replace(".", "").Replace(",", ".") : null),
					new XElement(nameSpace + "pAliqEfet", (dados.AliquotaEfetiva != null) ? dados.AliquotaEfetiva.ToString("N2").Replace(".", "").Replace(",", ".") : null)
				});
			}
			// Any code other than "200" produces no reduction group.
			return null;
		}
	}
}
