/*
 * Builds purchase request headers and request items with fixed starting values and passes them to
 * BuscarSolicitacaoCompraServico to be inserted. User and material details come from repositories
 * that share one RepositorioBase. Requests and items are created separately: the caller passes a
 * request code to InserirItensSolicitacaoCompra for each item it adds, and nothing here checks
 * that the code exists. Every date is DateTime.Now at the moment the record is built, and both the
 * creator and the updater are set to the given user.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Repositorio.Compras;
using Mivorio.Empresarial.Repositorio.Materiais;
using Mivorio.Empresarial.Repositorio.Usuarios;
using System;

namespace Mivorio.Empresarial.Negocios.Compras
{
    public class SolicitacaoCompraServico
    {
        #region Atributos

        private readonly BuscarSolicitacaoCompraServico _buscarSolicitacaoCompraServico;
        private readonly UsuarioRepositorio _usuarioRepositorio;
        private readonly MaterialRepositorio _materialRepositorio;

        #endregion Atributos

        #region Construtores

        public SolicitacaoCompraServico(BancoContexto bancoContexto, RepositorioBase repositorioBase)
        {
            _buscarSolicitacaoCompraServico = new BuscarSolicitacaoCompraServico(bancoContexto);
            _usuarioRepositorio = new UsuarioRepositorio(repositorioBase);
            _materialRepositorio = new MaterialRepositorio(repositorioBase);
        }

        #endregion Construtores

        #region Métodos Públicos

        public void InserirItensSolicitacaoCompra(int codigoSolicitacao, int codigoUsuario, int codigoMaterial, decimal quantidade)
        {
            _buscarSolicitacaoCompraServico.InserirSolicitacaoCompraItem(SolicitacaoCompraItem(codigoSolicitacao, codigoUsuario, codigoMaterial, quantidade));
        }

        public int? GerarSolicitacaoCompra(int codigoUsuario, int codigoFilial, int codigoEmpresa)
        {
            // Whatever nullable code the inner service returns is passed back unchanged.
            return _buscarSolicitacaoCompraServico.InserirSolicitacaoCompra(SolicitacaoCompra(codigoUsuario, codigoFilial, codigoEmpresa));
        }

        #endregion Métodos Públicos

        #region Métodos Privados

        private SolicitacaoCompra SolicitacaoCompra(int codigoUsuario, int codigoFilial, int codigoEmpresa)
        {
            // The user's name is copied into DescricaoSolicitante, so the request keeps the name
            // as it was when the request was created.
            var usuario = _usuarioRepositorio.ObterUsuario(codigoUsuario);
            return new SolicitacaoCompra
            {
                CodigoFilial = codigoFilial,
                CodigoEmpresa = codigoEmpresa,
                CodigoStatus = 1,
                CodigoUsuario = codigoUsuario,
                CodigoUsuarioAtualizou = codigoUsuario,
                DescricaoSolicitante = usuario.NomeUsuario,
                DataCadastro = DateTime.Now,
                DataAtualizacao = DateTime.Now,
                Observacoes = "",
                Conferido = false,
                CodigoOrigemDados = 25
            };
        }

        private SolicitacaoCompraItens SolicitacaoCompraItem(int codigoSolicitacao, int codigoUsuario, int codigoMaterial, decimal quantidade)
        {
            var material = _materialRepositorio.BuscarMaterial(codigoMaterial);

            SolicitacaoCompraItens item = new SolicitacaoCompraItens();
            // The item number is whatever UltimoItem returns for this request, or 1 when it
            // returns null.
            item.CodigoItem = _buscarSolicitacaoCompraServico.UltimoItem(codigoSolicitacao) ?? 1;
            item.CodigoSolicitacao = codigoSolicitacao;
            item.CodigoUsuario = codigoUsuario;
            item.CodigoUsuarioAtualizou = codigoUsuario;
            item.CodigoMaterial = codigoMaterial;
            item.DescricaoMaterial = material.Descricao;
            // A second lookup, by the material's unit code, fills in the unit abbreviation, so
            // each item costs two material queries plus the item-number query.
            item.DescricaoUnidade = _materialRepositorio.ObterMaterialUnidade(material.CodigoUnidade).Abreviatura;
            item.NumeroQuantidade = quantidade;
            item.DataAtualizacao = DateTime.Now;
            item.DataCadastro = DateTime.Now;
            // Sent and sold quantities start at zero, and the item is marked as not yet having
            // produced a quotation.
            item.NumeroQuantidadeEnviada = 0;
            item.NumeroQuantidadeVendida = 0;
            item.GerouCotacao = false;
            return item;
        }

        #endregion Métodos Privados
    }
}
