/*
 * Manages the vehicle rows attached to a CIOT record: lookup by row id or by CIOT, saving with
 * defaults, and deletion followed by renumbering of the remaining rows. Reads go through
 * ICiotVeiculosRepositorio, are mapped to DTOs with AutoMapper, and are then filled with the
 * vehicle's description, plate, ANTT and axle count looked up in BancoContexto. Errors collect in
 * the base service, and the mapping, saving and deleting steps check AnyErros first. So a failed
 * validation or lookup yields an empty DTO, an empty list, zero, or a skipped deletion instead of
 * touching null data.
 */
using AutoMapper;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Mivorio.Empresarial.Negocios.CIOT.Interfaces;
using Mivorio.Empresarial.Negocios.CIOT.Validators;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Repositorio.CIOT.Intarface;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.CIOT
{
    public class CiotVeiculosServico : AbstractServico, ICiotVeiculosServico, IAutoInjecao
    {
        private readonly BancoContexto _contexto;
        private readonly ICiotVeiculosRepositorio _ciotVeiculosRepositorio;
        
        public CiotVeiculosServico(BancoContexto contexto, IMapper mapper, ICiotVeiculosRepositorio ciotVeiculosRepositorio)
            : base(mapper)
        {
            _contexto = contexto;
            _ciotVeiculosRepositorio = ciotVeiculosRepositorio;
        }

        /// <summary>
        /// A missing row adds an error, so MapearRetornos returns an empty DTO instead of mapping
        /// null.
        /// </summary>
        public ServicoResposta<CiotVeiculosDto> ObterPorId(long id)
        {
            var veiculo = ObterVeiculoPorId(id);
            ValidarRegistroLocalizado(veiculo?.Codigo);

            return Response(MapearRetornos(veiculo));
        }

        public ServicoResposta<List<CiotVeiculosDto>> ObterVeiculos(long ciotId)
        {
            var veiculos = ObterTodosVeiculos(ciotId);

            return Response(MapearRetornos(veiculos));
        }

        /// <summary>
        /// Returns 0 with the validator's errors when the DTO is invalid; otherwise returns what
        /// InserirAtualizar reports.
        /// </summary>
        public ServicoResposta<long> Gravar(CiotVeiculosDto dto)
        {
            if (!IsDtoValido<CiotVeiculosDto, CiotVeiculosValidator>(dto))
                return Response(0L);

            return Response(GravarDados(dto));
        }

        /// <summary>
        /// The argument is used as a vehicle row id. After deletion, the remaining rows of the same
        /// CIOT are renumbered using the deleted row's CodigoCiot.
        /// </summary>
        public ServicoResposta Excluir(long ciotId)
        {
            var ciotVeiculos = ObterVeiculoPorId(ciotId);
            ValidarRegistroLocalizado(ciotVeiculos?.Codigo);

            ExcluirDados(ciotVeiculos);

            if (AnyErros())
                return Response();

            ReorganizarCodigoOrdemItem(ciotVeiculos.CodigoCiot);

            return Response();
        }

        #region Obter Registro

        /// <summary>
        /// A non-positive id returns null without querying the repository.
        /// </summary>
        private BD.Tabelas.CIOT.CiotVeiculos ObterVeiculoPorId(long id)
        {
            if (id <= 0)
                return null;

            return _ciotVeiculosRepositorio.ObterPorId(id);
        }

        private List<BD.Tabelas.CIOT.CiotVeiculos> ObterTodosVeiculos(long ciotId)
        {
            return _ciotVeiculosRepositorio.ObterPorCiot(ciotId); 
        }

        private void ValidarRegistroLocalizado(long? id)
        {
            // The lifted comparison is false for null, so null, zero and negative ids all add the
            // error.
            if (!(id > 0))
                AdicionarErro("Não foi localizado o registro para o código informado!");
        }

        private CiotVeiculosDto MapearRetornos(BD.Tabelas.CIOT.CiotVeiculos ciot)
        {
            if (AnyErros())
                return new CiotVeiculosDto();

            var dto = Mapper.Map<CiotVeiculosDto>(ciot);
            PreencherInformacoesVeiculo(dto);
            // User names are filled only for single lookups; the list overload fills vehicle
            // details only.
            dto.NomeUsuario = ObterNomeUsuario(dto?.CodigoUsuario ?? 0);
            dto.NomeUsuarioAtualizou = ObterNomeUsuario(dto?.CodigoUsuarioAtualizou ?? 0);

            return dto;
        }

        private List<CiotVeiculosDto> MapearRetornos(List<BD.Tabelas.CIOT.CiotVeiculos> listaCiots)
        {
            if (AnyErros())
                return new List<CiotVeiculosDto>();

            var dtos = Mapper.Map<List<CiotVeiculosDto>>(listaCiots);
            dtos.ForEach(x =>
            {
                PreencherInformacoesVeiculo(x);
            });
            return dtos;
        }

        #endregion

        private long GravarDados(CiotVeiculosDto dto)
        {
            if (AnyErros())
                return 0;

            AplicarValoresPadrao(dto);
            var ciot = Mapper.Map<BD.Tabelas.CIOT.CiotVeiculos>(dto);
            return _ciotVeiculosRepositorio.InserirAtualizar(ciot);
        }

        private string ObterNomeUsuario(int codigoUsuario)
        {
            if (codigoUsuario <= 0)
                return string.Empty;

            var usuario = _contexto.BuscarUmRegistro<BD.Tabelas.GerenciadorEmpresa.Usuario>(x => x.Codigo == codigoUsuario);

            return usuario?.NomeUsuario ?? string.Empty;
        }

        private Entities.Faturamento.Veiculo ObterInformacoesVeiculo(int codigoVeiculo)
        {
            return _contexto.BuscarUmRegistro<Entities.Faturamento.Veiculo>(x => x.Codigo == codigoVeiculo);
        }

        private void PreencherInformacoesVeiculo(CiotVeiculosDto dto)
        {
            // A null DTO or an unknown vehicle code leads to a null vehicle, and every field then
            // becomes an empty string.
            var veiculo = ObterInformacoesVeiculo(dto?.CodigoVeiculo ?? 0);
            dto.DescricaoVeiculo = veiculo?.Descricao ?? "";
            dto.DescricaoPlacaVeiculo = veiculo?.NumeroPlaca ?? "";
            dto.DescricaoAnttRntrcVeiculo = veiculo?.NumeroANTT ?? "";
            dto.NumeroEixos = veiculo?.NumeroEixos.ToString() ?? "";
        }

        /// <summary>
        /// Creator defaults to the updater, DataCadastro is kept once set, DataAtualizacao is
        /// always the current time, and a non-positive CodigoItem becomes 1.
        /// </summary>
        private void AplicarValoresPadrao(CiotVeiculosDto dto)
        {
            if (dto.CodigoUsuario <= 0)
                dto.CodigoUsuario = dto.CodigoUsuarioAtualizou;

            if (dto.DataCadastro == null)
                dto.DataCadastro = System.DateTime.Now;

            dto.DataAtualizacao = System.DateTime.Now;

            if (dto.CodigoItem <= 0)
                dto.CodigoItem = 1;
        }

        private void ExcluirDados(BD.Tabelas.CIOT.CiotVeiculos ciot)
        {
            if (AnyErros())
                return;

            _ciotVeiculosRepositorio.Deletar(ciot);
        }
        /// <summary>
        /// Numbers rows consecutively from 1 in the order ObterPorCiot returns them, saving each
        /// row. For example, rows 1, 3 and 4 left after deleting 2 become 1, 2 and 3.
        /// </summary>
        private void ReorganizarCodigoOrdemItem(long id)
        {
            var lista = ObterTodosVeiculos(id);
            if (lista == null || lista.Count == 0)
                return;

            int novoItem = 1;
            foreach (var item in lista)
            {
                item.CodigoItem = novoItem++;
                _ciotVeiculosRepositorio.InserirAtualizar(item);
            }
        }
    }
}
