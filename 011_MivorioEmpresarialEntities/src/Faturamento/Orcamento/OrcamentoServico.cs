using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.Orcamento
{
    /// <summary>
    /// Maps one service line of a sales quote to TBL_ORCAMENTOS_SERVICOS. No column is marked as
    /// primary key. The row holds the service code and its description side by side, so the
    /// description keeps whatever text was saved even if the service record changes later. Only
    /// CD_CME may be null, and the audit user and date columns must always hold values.
    /// </summary>
    [Table(Name = "TBL_ORCAMENTOS_SERVICOS")]
    public class OrcamentoServico : IEntidadeBase
    {
        /// <summary>
        /// Código do orcamento.
        /// </summary>
        [Column(Name = "CD_ORCAMENTO")]
        public int CodigoOrcamento { get; set; }

        /// <summary>
        /// Código do serviço.
        /// </summary>
        [Column(Name = "CD_SERVICO")]
        public int CodigoServico { get; set; }

        /// <summary>        
        /// Descrição do Servico
        /// </summary>
        [Column(Name = "DS_SERVICO")]
        public string DescricaoServico { get; set; }

        /// <summary>
        /// Código do item de serviço.
        /// </summary>
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        /// <summary>
        /// Código do CME        
        /// </summary>
        [Column(Name = "CD_CME")]
        public int? CodigoCme { get; set; }

        /// <summary>
        /// Código do usuario que cadastrou o registro.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// Código do usuario que alterou o registro.
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// Data de cadastro do registro.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public System.DateTime DataCadastro { get; set; }

        /// <summary>
        /// Data da atualização do registro.
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public System.DateTime DataAtualizacao { get; set; }
    }
}
