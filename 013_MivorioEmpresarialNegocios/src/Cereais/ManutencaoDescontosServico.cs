/*
 * Lets a user view and change the discounts on one weighing ticket. The constructor loads the
 * ticket and, only when it exists, the product material, the producer entity and an
 * InclusaoDescontoServico for the same ticket and branch. The reading methods summarize the ticket
 * or list its discount data. IncluirDesconto adds a grade-based discount through the inclusion
 * service and then rebuilds the rule text of the ticket's discounts, and RemoverDesconto deletes
 * one discount by code.
 */
using System.Collections.Generic;
using System.Text;
using Mivorio.Empresarial.Entities.Cereais;
using Mivorio.Empresarial.Entities.Cereais.Contratos;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Repositorio.Cereais;
using Mivorio.Empresarial.Repositorio.Materiais;
using Mivorio.Empresarial.Repositorio.Cadastros;

namespace Mivorio.Empresarial.Negocios.Cereais
{
    public class ManutencaoDescontosServico
    {
        public TicketPesagem TicketPesagem { get; }

        private Material _material;
        private Entidade _entidade;
        private InclusaoDescontoServico _incluirDescontoServico;
        private readonly PesagemRepositorio _repositorioPesagem;
        private readonly MaterialRepositorio _repositorioMaterial;
        private readonly EntidadeRepositorio _repositorioEntidade;

        public ManutencaoDescontosServico(IRepositorioBase repositorio, int codigoTicketPesagem, int codigoFilial)
        {
            _repositorioPesagem = new PesagemRepositorio(repositorio);
            _repositorioMaterial = new MaterialRepositorio(repositorio);
            _repositorioEntidade = new EntidadeRepositorio(repositorio);
            TicketPesagem = _repositorioPesagem.ObterTicketPesagem(codigoTicketPesagem);

            if (TicketPesagem != null)
                ObterDependencias(codigoFilial);
        }

        private void ObterDependencias(int codigoFilial)
        {
            _material = _repositorioMaterial.BuscarMaterial(TicketPesagem.CodigoProduto);
            _entidade = _repositorioEntidade.ObterEntidade(TicketPesagem.CodigoEntidade);
            // The inclusion service reloads the ticket by its code and is built on
            // RepositorioBaseEmpresarial.ObterInstancia, not on the repository given to the
            // constructor.
            _incluirDescontoServico = new InclusaoDescontoServico(RepositorioBaseEmpresarial.ObterInstancia, TicketPesagem.Codigo, codigoFilial);
        }

        public TabelaDesconto ObterDesconto(int codigoDesconto)
        {
            return _repositorioPesagem.ObterTabelaDesconto(TicketPesagem.CodigoProduto, codigoDesconto);
        }

        public string ObterInformacoesTicket()
        {
            var builder = new StringBuilder();

            builder.AppendLine($"Produtor: {_entidade.Nome}, ");
            builder.AppendLine($"Produto: {_material.Descricao}, ");
            // Reading .Value throws when the ticket has no issue date.
            builder.AppendLine($"Data de emissão: {TicketPesagem.DataEmissao.Value.ToShortDateString()}, ");
            builder.AppendLine($"Peso Bruto: {TicketPesagem.NumeroPesoTotal}, ");
            builder.AppendLine($"Peso Líquido: {TicketPesagem.NumeroPesoLiquido}");

            // The line breaks added by AppendLine are stripped, so the result is a single line of
            // 'label: value, ' pairs.
            return builder.ToString().Replace("\n","").Replace("\r", "");
        }

        public bool IncluirDesconto(int codigoDesconto, decimal grauInformado)
        {
            var desconto = _repositorioPesagem.ObterDesconto(codigoDesconto);
            var tabelaDesconto = _repositorioPesagem.ObterTabelaDesconto(grauInformado, TicketPesagem, codigoDesconto);

            // Only table entries with no fixed percentage are accepted, which are those where the
            // inclusion service derives the percentage from the grade and tolerance.
            if (tabelaDesconto == null || tabelaDesconto.PercentualDesconto > 0)
            {
                return false;
            }
            // True is returned only when the inclusion saved the discount. Passing
            // false records the discount as not imported.
            if (!_incluirDescontoServico.IncluirDesconto(desconto, grauInformado, false))
            {
                return false;
            }
            // Rebuilds the base-rule text of every discount on the ticket, including the one just
            // added.
            _incluirDescontoServico.DefinirRegraBase();
            return true;
        }

        public List<DadosDescontoTicket> RetornarDescontos()
        {
            return _repositorioPesagem.ObterDadosDescontoTicket(TicketPesagem.Codigo);
        }

        public void RemoverDesconto(int codigoDesconto)
        {
            // Finds the ticket's discount row by ticket code and discount code, then hands it to
            // the repository for removal.
            var descontoTicket = _repositorioPesagem.ObterDescontoTicket(TicketPesagem.Codigo, codigoDesconto);
            _repositorioPesagem.RemoverDesconto(descontoTicket);
        }
    }
}
