/*
 * Bundles the arguments of one stock calculation in plain properties with no table mapping:
 * company, origin, CodigoLancamento and Id, a kardex date, branch and material, three int
 * stock-mode values and a calculation type.
 */
using System;

namespace Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque
{
    public class DadosParametrosCalculaEstoque
    {
        public int CodigoEmpresa { get; set; }
        public int Origem { get; set; }
        public int CodigoLancamento { get; set; }
        public int Id { get; set; }
        public DateTime DataKardex { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoMaterial { get; set; }
        public int EstoqueLote { get; set; }
        public int EstoqueAlmoxarifado { get; set; }
        public int EstoqueImportacaoDados { get; set; }
        public int TipoCalculo { get; set; }

    }
}
