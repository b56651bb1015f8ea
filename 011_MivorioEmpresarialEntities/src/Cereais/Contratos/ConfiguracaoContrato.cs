/*
 * Maps one row of TBL_CONFIGURACOES_CONTRATO_RCV through LINQ to SQL attributes: each property is
 * bound to the column named in its Column attribute, and CD_CONFIGURACAO identifies the row. The
 * class has no logic; it holds company and branch codes, two operation codes and a discount type,
 * with audit users and dates.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Entities.Cereais.Enumeradores;

namespace Mivorio.Empresarial.Entities.Cereais.Contratos
{
    [Table(Name = "TBL_CONFIGURACOES_CONTRATO_RCV")]
    public class ConfiguracaoContrato : IEntidadeBase
    {
        #region atributos

        [Column(Name = "CD_CONFIGURACAO", IsPrimaryKey = true)]
        public Int32 Codigo { get; set; }

        [Column(Name = "CD_USUARIO")]
        public Int32 CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public Int32 CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public Int32 CodigoEmpresa { get; set; }      
        
        [Column(Name = "CD_FILIAL")]
        public Int32 CodigoFilial { get; set; }

        [Column(Name = "CD_OPERACAO_CONTRA_NOTA")]
        public Int32 CodigoOperacaoContraNota { get; set; }

        [Column(Name = "CD_OPERACAO_DEVOLUCAO")]
        public Int32 CodigoOperacaoDevolucao { get; set; }

        /// <summary>
        /// The stored number is converted to the TipoDesconto enum on load; a number with no named
        /// member still loads as that raw value.
        /// </summary>
        [Column(Name = "NR_TIPO_DESCONTO")]
        public TipoDesconto TipoDesconto { get; set; }
        #endregion       
    }
}
