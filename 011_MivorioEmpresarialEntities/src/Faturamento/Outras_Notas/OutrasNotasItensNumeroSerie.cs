using System;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Utilitarios.Enums;
using Mivorio.Mapper.Anotacoes;
using Mivorio.Mapper.Anotacoes.Base;

namespace Mivorio.Empresarial.Entities.Faturamento.Outras_Notas
{
    /// <summary>
    /// Classe que guarda o registro do Numero de Serie do Material.
    /// </summary>
    [Table(Name = "TBL_NOTAS_EMITIDAS_ITENS_NUMEROS_SERIE")]
    public class OutrasNotasItensNumeroSerie 
    {
        /// <summary>
        /// Codigo da Item
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Item that carries this serial number. CodigoItemNota below points at the item within the
        /// note itself.
        /// </summary>
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        /// <summary>
        /// Codigo da Nota do Produto
        /// </summary>
        [Column(Name = "CD_NOTA")]
        public int CodigoLancamento { get; set; }

        /// <summary>
        /// Codigo do Usuario que criou.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// codigo do usuario que atualizou.
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// Data do Cadastro
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        /// <summary>
        /// Data da Atualização.
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Codigo do Item da Nota do Produto
        /// </summary>
        [Column(Name = "CD_ITEM_NF")]
        public int CodigoItemNota { get; set; }

        /// <summary>
        /// Codigo da Material
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        /// <summary>
        /// Descrição do Material
        /// </summary>
        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }

        /// <summary>
        /// Descrição da Unidade de Medida.
        /// </summary>
        [Column(Name = "DS_UNIDADE")]
        public string DescricaoUnidade { get; set; }

        /// <summary>
        /// Descrição do Numero de Serie
        /// </summary>
        [Column(Name = "DS_NR_SERIE")]
        public string DescricaoNumeroSerie { get; set; }        

        /// <summary>
        /// Numero da Quantidade.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal NumeroQuantidade { get; set; }

        /// <summary>
        /// Campo para Observação
        /// </summary>
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

    }
}
