/*
 * Note and client data for retention: company code, client document, emission date, service total,
 * the DescontaRetencaoTotalNF and EntidadePublica flags, and one Retem...Cliente flag for each tax
 * also flagged in RetencaoImpostosDadosServicos.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.Faturamento
{
    public class RetencaoImpostosDadosNotaECliente
    {
        public int CodigoEmpresa { get; set; }

        public string CpfCnpjCliente { get; set; }

        public DateTime DataEmissaoNota { get; set; }

        public decimal ValorServicosNota { get; set; }

        public bool DescontaRetencaoTotalNF { get; set; }

        public bool EntidadePublica { get; set; }

        public bool RetemCofinsCliente { get; set; }

        public bool RetemCsllCliente { get; set; }

        public bool RetemInssCliente { get; set; }

        public bool RetemIrrfCliente { get; set; }

        public bool RetemPisCliente { get; set; }
    }
}
