/*
 * Maps document types from TBL_TIPO_DOCUMENTOS, keyed by CD_TIPODOCUMENTO, per company and
 * operation. Each type has a payment method and a portfolio. Unlike the nullable matching codes on
 * Operacao, these codes are non-nullable ints, so each row must supply them.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Cereais
{
    [Table(Name = "TBL_TIPO_DOCUMENTOS")]
    public class TipoDocumento : IEntidadeBase
    {
        [Column(Name = "CD_TIPODOCUMENTO", IsPrimaryKey = true)]
        public int CodigoTipoDocumento { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_OPERACAO")]
        public int CodigoOperacao { get; set; }
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }
        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
    }
}
