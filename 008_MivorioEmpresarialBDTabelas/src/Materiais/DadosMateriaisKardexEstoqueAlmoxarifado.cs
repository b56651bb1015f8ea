using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Materiais
{
    /// <summary>
    /// Maps the read view SEL_MATERIAIS_KARDEX_ESTOQUE_ALMOXARIFADO, one row of stock movement with
    /// entry quantity in NR_ENTRADA and exit quantity in NR_SAIDA per material, branch and company.
    /// The class has no key and does not inherit TabelaBase, so it is meant for querying. The
    /// association joins CodigoMaterial to Material.Codigo, so a query that reads Materiais pulls
    /// the material's own record through that single key.
    /// </summary>
    [Table(Name = "SEL_MATERIAIS_KARDEX_ESTOQUE_ALMOXARIFADO")]
    public class DadosMateriaisKardexEstoqueAlmoxarifado
    {
        /// <summary>
        /// Numero de entrada.
        /// </summary>
        [Column(Name = "NR_ENTRADA")]
        public decimal NumeroEntrada { get; set; }

        /// <summary>
        /// Numero de saida.
        /// </summary>
        [Column(Name = "NR_SAIDA")]
        public decimal NumeroSaida { get; set; }

        /// <summary>
        /// Codigo do material.
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        /// <summary>
        /// Codigo da filial.
        /// </summary>
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// Codigo da empresa.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// Indica se integra no ecommerce de acordo com os codigos.
        /// </summary>
        [Column(Name = "X_INTEGRAR_ECOMMERCE")]
        public bool BoolIntegrarEcommerce { get; set; }
       
        /// <summary>
        /// Data de cadastro
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        /// <summary>
        /// Materiais
        /// </summary>
        [Association(ThisKey = "CodigoMaterial", OtherKey = "Codigo")]
        public Material Materiais { get; set; }
    }
}
