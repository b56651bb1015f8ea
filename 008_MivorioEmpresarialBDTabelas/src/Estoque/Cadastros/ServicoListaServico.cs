/*
 * Maps TBL_SERVICOS_LISTA_SERVICOS rows keyed by CD_LISTA, which is not identity and must be set
 * by the caller before insert.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros
{
    [Table(Name = "TBL_SERVICOS_LISTA_SERVICOS")]
    public class ServicoListaServico : TabelaBase
    {
        [Column(Name = "CD_LISTA", IsPrimaryKey = true)]
        public int CodigoLista { get; set; }

        [Column(Name = "CD_TIPO")]
        public int CodigoTipo { get; set; }

        [Column(Name = "NR_ALIQUOTA_ISS")]
        public decimal NumeroAliquotaIss { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }

        /// <summary>
        /// Non-nullable DateTime: a date never set holds DateTime.MinValue, and that value is what
        /// gets written.
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DS_CODIGO_ITEM_LEI_116")]
        public string DescricaoCodigoItemLei116 { get; set; }

        [Column(Name = "DS_CODIGO_ATIVIDADE")]
        public string DescricaoCodigoAtividade { get; set; }

        /// <summary>
        /// Only these last two strings start as String.Empty. The other strings in this class start
        /// null.
        /// </summary>
        [Column(Name = "DS_CODIGO_LISTA")]
        public string DescricaoCodigoLista { get; set; } = String.Empty;

        [Column(Name = "DS_SERVICO_LISTA")]
        public string DescricaoServicoLista { get; set; } = String.Empty;
    }
}
