import os, re, subprocess, time, urllib.parse, urllib.request
import pytest

URL = "http://127.0.0.1:8080/TechDirectorWebservice.asmx/"
SEED = """USE dbo;
DELETE FROM CustomTypeElement WHERE CustomTypeId > 900;
REPLACE INTO CustomType VALUES (901, 77, 1), (902, 77, 2), (903, 78, 3);
REPLACE INTO ContentItem VALUES (911, 77, 5), (912, 77, 6), (913, 78, 7);
INSERT INTO CustomTypeElement VALUES (901, 21), (902, 22), (903, 23);"""


@pytest.fixture(scope="module", autouse=True)
def service():
	p = subprocess.Popen(["./run"], start_new_session=True)
	for _ in range(120):
		try:
			urllib.request.urlopen(URL[:-1])
			break
		except OSError:
			time.sleep(1)
	subprocess.run(["mariadb"], input=SEED.encode(), check=True)
	yield
	os.killpg(p.pid, 15)


def call(method, **args):
	return urllib.request.urlopen(URL + method, urllib.parse.urlencode(args).encode()).read().decode()


def ids(increment):
	return [int(i) for i in re.findall(r"<int>(\d+)</int>", call("getIds", increment=increment))]


def test_getIds():
	a, b = ids(3), ids(2)
	assert a == [a[0], a[0] - 1, a[0] - 2] and b == [a[0] + 2, a[0] + 1]


def test_getIds_error_returns_nil():
	assert 'xsi:nil="true"' in call("getIds", increment=-1)


@pytest.mark.parametrize("method, columns, rows", [
	("getCustomLegacyMappingDataset", ("CustomTypeId", "BaseContentTypeId"), [("901", "1"), ("902", "2")]),
	("getContentItemMediumXRefs", ("ContentItemId", "MediumId"), [("911", "5"), ("912", "6")]),
	("getSTCustomTypeElementXRefs", ("CustomTypeId", "ElementId"), [("901", "21"), ("902", "22")])])
def test_dataset(method, columns, rows):
	pattern = r"<{0}>(\d+)</{0}>\s*<{1}>(\d+)</{1}>".format(*columns)
	assert sorted(re.findall(pattern, call(method, EventId=77))) == rows
